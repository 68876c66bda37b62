/*
 * A fire hazard that moves on a real-time clock of half-second ticks. Every eighth tick it
 * raycasts one unit ahead: a block or object makes it turn, and anything else lets it advance one
 * unit. In both cases it plays its particles and sound and enables its capsule trigger, and later
 * ticks switch the trigger off again. The trigger damages the local player at most once per tick
 * and announces the hit to all clients through an RPC.
 */
using System.Collections;
using UnityEngine;
using System.Text;

public class Object_Fire : MonoBehaviour
{
    public ParticleSystem PS, PS1, PS2;
    private Vector3 StartPosition;
    private CapsuleCollider SC;
    /// <summary>
    /// Tick counter. At 8 the fire acts and the counter resets to 0; from 5 to 7 the collider is
    /// off. A full cycle is 8 ticks of half a second, or 4 seconds, and the collider stays on for
    /// about 2.5 of them.
    /// </summary>
    int b;
    private PhotonView pv;

    /// <summary>
    /// hiter blocks a second hit within the same tick and is cleared on every tick. find turns true
    /// the first time the fire advances; after that, an obstacle turns it 180 degrees instead of
    /// 90.
    /// </summary>
    bool hiter, find;

    void Start()
    {
        if (GetComponent<PhotonView>() != null)
        {
            pv = GetComponent<PhotonView>();
        }
        StartPosition = transform.position;
        SC = GetComponent<CapsuleCollider>();
        StartCoroutine("Startthread");
    }
    [PunRPC]
    public void HittingPlayer2(string names)
    {
        // Only the owner of the fire shows the alert, even though the RPC goes to all clients.
        if (pv.isMine)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(names);
            sb.Append(LangManager.LM.getLang("damage"));
            ViewManager.VM.AlertText2.addText(sb.ToString(), 3.3f);
        }
    }

    IEnumerator Startthread()
    {
        while (true)
        {
            if (b >= 8)
            {
                RaycastHit hit;
                // Checks 0.99 units ahead, just under the one-unit step the fire takes.
                if (Physics.Raycast(transform.position, transform.forward, out hit, 0.99f))
                {
                    if (hit.transform.tag.StartsWith("Block") || hit.transform.tag.StartsWith("Object"))
                    {
                        PS.Play(); PS1.Play(); PS2.Play();
                        GetComponent<AudioSource>().Play();
                        SC.enabled = true;
                        b = 0;
                        if (!find)
                        {
                            // Only the yaw is kept when turning, so pitch and roll reset to zero.
                            transform.rotation = Quaternion.Euler(new Vector3(0.0f, transform.rotation.eulerAngles.y + 90f, 0.0f));
                        }
                        else
                        {
                            transform.rotation = Quaternion.Euler(new Vector3(0.0f, transform.rotation.eulerAngles.y + 180f, 0.0f));
                        }
                    }
                    else
                    {
                        find = true;
                        transform.position = transform.position + transform.forward;
                        PS.Play(); PS1.Play(); PS2.Play();
                        SC.enabled = true;
                        GetComponent<AudioSource>().Play();
                        b = 0;
                    }
                }
                else
                {
                    find = true;
                    transform.position = transform.position + transform.forward;
                    PS.Play(); PS1.Play(); PS2.Play();
                    SC.enabled = true;
                    GetComponent<AudioSource>().Play();
                    b = 0;
                }
            }
            else if (b >= 5)
            {
                SC.enabled = false;
            }
            hiter = false;
            b++;
            // A real-time wait, so the cycle keeps its pace whatever Time.timeScale is.
            yield return new WaitForSecondsRealtime(0.5f);
        }
    }
    public void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player") && !hiter)
        {
            // Requires find, so the fire deals no damage until it has advanced at least once.
            if (find)
            {
                if (b > 0)
                {
                    var p = coll.GetComponent<Player_Controller>();
                    if (p.pv.isMine)
                    {
                        if (!p.firefriend)
                        {
                            p.Hit(1);
                            hiter = true;
                            // Announces the hit only when the fire has a PhotonView and the player
                            // is still alive after taking damage.
                            if (pv != null && p.Alive)
                            {
                                pv.RPC("HittingPlayer2", PhotonTargets.All, p.PlayerName);
                            }
                        }
                    }
                }
            }
        }
    }
}

/*
 * An experience pickup. When auto is set, Start picks a random value from a range that grows the
 * farther along z the pickup sits, judged against the map's gate points; otherwise setting
 * supplies the value. When the owning player touches it, a coroutine carries the label above that
 * player. After a 0.7 s delay it drains one point per fixed step into GameManager until none
 * remain. On other clients a touch just destroys the pickup.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class Object_Exp : MonoBehaviour
{
    public AudioClip AC1, AC2;
    public AudioSource AS;
    bool get = false;
    Transform player;
    int exp;
    public tk2dTextMesh tm;
    public bool auto;
    private float time = 0.7f;
    Vector3 v = new Vector3(0, 3, 0);
    Vector3 v2 = new Vector3(0, 12, 0);

    void Start()
    {
        if (auto)
        {
            // The gates are checked from the last one back, so the first gate the position lies
            // past decides the range. Random.Range with ints excludes the upper bound, so this
            // branch gives 30..39 and the final branch 5..8.
            if (transform.position.z > GameManager.GM.MM.GatePoint[6].z)
            {
                setting(Random.Range(30, 40));
            }
            else if (transform.position.z > GameManager.GM.MM.GatePoint[5].z)
            {
                setting(Random.Range(26, 37));
            }
            else if (transform.position.z > GameManager.GM.MM.GatePoint[4].z)
            {
                setting(Random.Range(20, 31));
            }
            else if (transform.position.z > GameManager.GM.MM.GatePoint[3].z)
            {
                setting(Random.Range(17, 26));
            }
            else if (transform.position.z > GameManager.GM.MM.GatePoint[2].z)
            {
                setting(Random.Range(12, 20));
            }
            else if (transform.position.z > GameManager.GM.MM.GatePoint[1].z)
            {
                setting(Random.Range(10, 17));
            }
            else if (transform.position.z > GameManager.GM.MM.GatePoint[0].z)
            {
                setting(Random.Range(8, 13));
            }
            else
            {
                setting(Random.Range(5, 9));
            }
        }
    }

    public void setting(int ex)
    {
        exp = ex;
        StringBuilder sb = new StringBuilder();
        sb.Append("Exp ");
        sb.Append(ex);
        tm.text = sb.ToString();
    }

    IEnumerator Startthread()
    {
        while (true)
        {
            if (get)
            {
                if (player != null)
                {
                    // Sits 1.5 units above the player and 0.4 units behind in z.
                    transform.position = new Vector3(player.position.x, player.position.y + 1.5f, player.position.z - .4f);
                }
                tm.text = exp.ToString();
                if (time > 0)
                {
                    time -= Time.fixedDeltaTime;
                }
                else
                {
                    // Example: 12 points take 12 steps after the delay, about 0.24 s at a 0.02 s
                    // step, adding 1 experience each step.
                    exp--;
                    GameManager.GM.addExp(1);
                    // Plays AC2 as a tick whenever the remaining value hits a multiple of 7,
                    // including 0 on the last step.
                    if (exp % 7 == 0)
                    {
                        if (AS.clip != AC2)
                        {
                            AS.clip = AC2;
                        }
                        AS.Play();
                    }
                }
                if (exp <= 0)
                {
                    Destroy(gameObject);
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }
    public void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player") && !get)
        {
            var p = coll.GetComponent<Player_Controller>();
            if (p.pv.isMine)
            {
                AS.clip = AC1;
                AS.Play();
                if (auto)
                {
                    if (p.exp50)
                    {
                        // Applies the bonus only to pickups whose value was picked by auto.
                        // Example: 15 becomes (int)22.5 = 22.
                        exp = (int)(exp * 1.5f);
                    }
                }
                player = coll.transform;
                get = true;
                StartCoroutine("Startthread");
            }
            else
            {
                // A touch from a player this client doesn't own removes the pickup locally and
                // adds no experience.
                Destroy(gameObject);
            }
        }
    }
}

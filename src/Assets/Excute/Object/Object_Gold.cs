/*
 * A coin that spins slowly until it is collected. It then rides above the collecting player,
 * shrinking, rising and spinning fast, and destroys itself after 1.2 seconds. Gold is credited
 * either by the client that owns the touching player or directly by Set.
 */
using System.Collections;
using UnityEngine;

public class Object_Gold : MonoBehaviour
{
    bool get = false;
    Transform player;
    float time = 1.2f;
    Vector3 v = new Vector3(0, 3, 0);
    Vector3 v2 = new Vector3(0, 12, 0);
    float u = 1.5f;

    void Start()
    {
        StartCoroutine("Startthread");
    }

    IEnumerator Startthread()
    {
        while (true)
        {
            if (get)
            {
                if (player != null)
                {
                    transform.position = new Vector3(player.position.x, player.position.y + u, player.position.z);
                }

                // Shrinks by 2% on each fixed step. With a 0.02 s step, the 1.2 s lifetime is 60
                // steps, and 0.98^60 leaves the coin at about 30% of its size.
                transform.localScale = transform.localScale * .98f;
                // The height above the player starts at 1.5 and grows by one unit per second.
                u += Time.fixedDeltaTime;
                transform.Rotate(v2);
                time -= Time.fixedDeltaTime;
                if (time <= 0)
                {
                    Destroy(gameObject);
                }
            }
            else
            {
                transform.Rotate(v);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    public void Set(Transform p)
    {
        player = p; get = true; GameManager.GM.addGold(1);
    }
    public void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player") && !get)
        {
            var p = coll.GetComponent<Player_Controller>();
            player = coll.transform;
            get = true;
            // Every client plays the sound and animates the pickup, but only the owning client
            // adds gold: 2 with DoubleGold, otherwise 1.
            GetComponent<AudioSource>().Play();

            if (p.pv.isMine)
            {
                if (p.DoubleGold)
                {
                    GameManager.GM.addGold(2);
                }
                else
                {
                    GameManager.GM.addGold(1);
                }
            }
        }
    }
}

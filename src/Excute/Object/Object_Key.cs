/*
 * A key pickup that spins in place until a player touches it. On the owning client, a living
 * player collects it through KeyOnce or Key, depending on OnceKey. The key then rides 1.5 units
 * above that player, spinning fast, and destroys itself after 2 seconds. On other clients, a touch
 * spawns a Map/Key_Another effect on the touching player and leaves this key in place.
 */
using System.Collections;
using UnityEngine;

public class Object_Key : MonoBehaviour
{

    public bool OnceKey;

    bool getKey = false;
    Transform player;
    float time = 2f;
    Vector3 v = new Vector3(0, 3, 0);
    Vector3 v2 = new Vector3(0, 12, 0);

    void Start()
    {
        StartCoroutine("Startthread");
    }

    IEnumerator Startthread()
    {
        while (true)
        {
            if (getKey)
            {
                if (player != null)
                {
                    transform.position = new Vector3(player.position.x, player.position.y + 1.5f, player.position.z);
                }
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
                if (transform.position.y != 0.5f)
                {
                    transform.position = new Vector3(transform.position.x, 0.25f, transform.position.z);
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }

    public void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player") && !getKey)
        {
            if (coll.GetComponent<PhotonView>().isMine)
            {
                // A touch from a dead player does nothing, and the key stays available.
                if (coll.GetComponent<Player_Controller>().Alive)
                {
                    GetComponent<AudioSource>().Play();
                    player = coll.transform;
                    getKey = true;
                    if (OnceKey)
                    {
                        coll.GetComponent<Player_Controller>().KeyOnce();
                    }
                    else
                    {
                        coll.GetComponent<Player_Controller>().Key();
                    }
                }
            }
            else
            {
                GameObject n = Instantiate(Resources.Load("Map/Key_Another"), transform.position, Quaternion.identity) as GameObject;
                n.GetComponent<Object_AnotherKey>().setting(coll.transform);
            }
        }
    }
}

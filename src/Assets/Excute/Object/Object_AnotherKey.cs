/*
 * Shows another player's key pickup. After setting receives that player's transform, a coroutine
 * keeps this object 1.5 units above the player and spins it. It destroys the object once about one
 * second of fixed steps has passed.
 */
using System.Collections;
using UnityEngine;

public class Object_AnotherKey : MonoBehaviour
{

    public void setting(Transform p)
    {
        player = p; StartCoroutine("Startthread");
    }

    IEnumerator Startthread()
    {
        while (true)
        {
            transform.position = new Vector3(player.position.x, player.position.y + 1.5f, player.position.z); transform.Rotate(v2);
            time -= Time.fixedDeltaTime;
            if (time <= 0)
            {
                Destroy(gameObject);
            }
            yield return new WaitForFixedUpdate();
        }
    }


    private Transform player;
    private float time = 1f;
    private Vector3 v2 = new Vector3(0, 12, 0);

}

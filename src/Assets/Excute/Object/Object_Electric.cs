/*
 * Drives a hazard that moves forward and turns by 90 degrees each time it touches a block or
 * object, and that damages the local player on contact. A coroutine moves it only while the local
 * player's z is within 20 units of it. The same coroutine refills hittime up to 1 second, and the
 * trigger handler uses that as a cooldown between hits. When two is false the hazard turns +90
 * degrees at speed 1; when it is true it turns -90 degrees at 1.4 times that speed.
 */
using System.Collections;
using UnityEngine;

public class Object_Electric : MonoBehaviour
{
    public Transform icon;
    /// <summary>
    /// Yaw in degrees, kept in 0..270 in steps of 90. After a bump, the object's rotation is
    /// rebuilt from this value alone.
    /// </summary>
    int direction;
    float hittime;
    public bool two;
    Vector3 v = new Vector3(30, 270, 0);
    Vector3 v2 = new Vector3(30, 90, 0);

    bool rote;

    void Start()
    {
        StartCoroutine("Startthread");
    }

    IEnumerator Startthread()
    {
        while (true)
        {

            // Distance along z from the local player. Only hazards within 20 units either way move
            // or recharge, so distant ones stay where they are.
            float s = GameManager.GM.PlayerZ - transform.position.z;
            if (s < 20 && s > -20)
            {
                rote = true;
            }
            else
            {
                rote = false;
            }

            if (rote)
            {
                if (!two)
                {
                    transform.position = transform.position + transform.forward * Time.fixedDeltaTime;
                }
                else
                {
                    transform.position = transform.position + transform.forward * (Time.fixedDeltaTime * 1.4f);
                }
                // The cooldown refills only while the hazard is active. Once it reaches 1 second,
                // a new hit is allowed.
                if (hittime < 1f)
                {
                    hittime += Time.fixedDeltaTime;
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }
    public void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player") && hittime >= 1f)
        {
            var p = coll.GetComponent<Player_Controller>();
            // Only the client that owns the player applies the hit, so each hit is counted once. A
            // player with snakefriend still resets the cooldown but takes no damage.
            if (p.pv.isMine)
            {
                hittime = 0f;
                if (!p.snakefriend)
                {
                    p.Hit(1);
                }
            }
        }
        else if (coll.tag.StartsWith("Block") || coll.tag.StartsWith("Object"))
        {
            if (!two)
            {
                // Example: 270 + 90 = 360, which wraps to 0.
                direction += 90;
                if (direction >= 360)
                {
                    direction = 0;
                }
                icon.rotation = Quaternion.Euler(v);
            }
            else
            {
                // Example: 0 - 90 = -90, which wraps to 270.
                direction -= 90;
                if (direction < 0)
                {
                    direction = 270;
                }
                icon.rotation = Quaternion.Euler(v2);
            }
            transform.rotation = Quaternion.Euler(new Vector3(0.0f, direction, 0.0f));
        }
    }
}

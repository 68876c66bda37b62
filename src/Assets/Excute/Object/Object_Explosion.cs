/*
 * A short-lived explosion whose sphere trigger hits the local player, passing along the bomb's
 * PhotonView when one is set. The first repeat, at 0.5 s, disables the collider. The second, at 1
 * s, destroys the object.
 */
using UnityEngine;

public class Object_Explosion : MonoBehaviour
{
    public PhotonView pv;
    int count;
    void Start()
    {
        InvokeRepeating("boom", 0.5f, 0.5f);
    }
    void boom()
    {
        count++;
        if (count <= 1)
        {
            GetComponent<SphereCollider>().enabled = false;
        }
        else if (count > 1)
        {
            Destroy(gameObject);
        }
    }
    public void OnTriggerEnter(Collider coll)
    {
        if (coll.CompareTag("Player"))
        {
            var p = coll.GetComponent<Player_Controller>();
            if (p.pv.isMine)
            {
                p.Hit(1, pv);
            }
        }
    }
}

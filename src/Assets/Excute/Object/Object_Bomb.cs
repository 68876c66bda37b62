/*
 * Waits 2.5 seconds after spawning, then creates the Map/Explosion prefab at its own position. It
 * hands the explosion this bomb's PhotonView when one is set, then destroys itself.
 */
using UnityEngine;

public class Object_Bomb : MonoBehaviour
{
    public PhotonView pv;
    void Start()
    {
        Invoke("boom", 2.5F);
    }
    void boom()
    {
        GameObject spitObj = Instantiate(Resources.Load("Map/Explosion"), transform.position, Quaternion.identity) as GameObject;
        if (pv != null)
        {
            spitObj.GetComponent<Object_Explosion>().pv = pv;
        }
        Destroy(gameObject);
    }
}

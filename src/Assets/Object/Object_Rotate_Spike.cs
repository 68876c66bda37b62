/*
 * Deals 1 damage on contact to the local player unless pricklefriend is set; remote avatars are
 * ignored.
 */
using UnityEngine;

public class Object_Rotate_Spike : MonoBehaviour {
	public void OnTriggerEnter(Collider coll) {
		if (coll.CompareTag ("Player")) {
			Player_Controller PC = coll.GetComponent<Player_Controller>();
			if(PC.pv.isMine && !PC.pricklefriend)
			{
				PC.Hit(1);
			}
		}
	}
}

using UnityEngine;

public class Object_Rotate_Spike : MonoBehaviour {
	public void OnTriggerEnter(Collider coll) {
		if (coll.CompareTag ("Player")) {
			Player_Controller move_distance = coll.GetComponent<Player_Controller>();
			if(move_distance.pv.isMine && !move_distance.pricklefriend)
			{
				move_distance.Hit(1);
			}
		}
	}
}

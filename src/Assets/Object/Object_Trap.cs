/*
 * A trap parented under the map holder. When any player touches it, it attaches an Object_Knot
 * under that player and destroys itself, so every client removes its copy. Only the local player's
 * knot receives the trap's view, which the knot passes to Maz.
 */
using UnityEngine;

public class Object_Trap : MonoBehaviour {
	public PhotonView pv;
	// Use this for initialization
	void Start () {
		transform.parent = GameManager.GM.MM.mh;
	}
	public void OnTriggerEnter(Collider coll) {
		if (coll.CompareTag ("Player")) {
			Player_Controller PC = coll.GetComponent<Player_Controller> ();
			if (PC.pv.isMine) {
				GameObject buff = Instantiate (Resources.Load ("Map/Object_knot"), PC.transform) as GameObject;
				buff.transform.localPosition = new Vector3(0f,0.3f,0f);
				if(pv!=null){
					buff.GetComponent<Object_Knot>().pv = pv;
				}
				Destroy(gameObject);
			} else {
				GameObject buff = Instantiate (Resources.Load ("Map/Object_knot"), PC.transform) as GameObject;
				buff.transform.localPosition = new Vector3(0f,0.3f,0f);
				Destroy(gameObject);
			}
		}
	}
}

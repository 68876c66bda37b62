/*
 * A networked snake that moves forward one unit per second and turns 90 degrees whenever a short
 * forward ray hits a collider tagged Block or Object. Start shows the ally or enemy marker by
 * ownership. Damage is applied only on the victim's own client, by a snake it does not own, at
 * most once per second. The hit is announced by RPC, and only the owner's copy shows the alert.
 */
using UnityEngine;
using System.Collections;

public class Object_PlayerSnake : MonoBehaviour {
	Transform icon;
	Vector3  v = new Vector3(30f,270f,0f);
	Vector3 v2 = new Vector3(1f,1f,1f);
	int direction=0;
	/// <summary>
	/// Starting at -1 means no hit can land in roughly the first two seconds.
	/// </summary>
	float hittime=-1f;
	PhotonView pv;
	bool st = true;
	public GameObject Enemy;
	public GameObject Alli;
	// Use this for initialization
	void Start () {
		pv = GetComponent<PhotonView> ();
		StartCoroutine ("Startthread");
		if (pv.isMine) {
			Alli.SetActive(true);
			Enemy.SetActive(false);
			icon = Alli.transform;
		} else {
			Alli.SetActive(false);
			Enemy.SetActive(true);
			icon = Enemy.transform;
		}
	}
	[PunRPC]
	public void HittingPlayer(string names)
	{
		if (pv.isMine) {
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder ();
			stringBuilder.Append (names);
			stringBuilder.Append (LangManager.LM.getLang ("damage"));
			ViewManager.VM.AlertText2.addText (stringBuilder.ToString (),3.3f);
		}
	}
	IEnumerator Startthread () {
		while (true) {
			transform.position += transform.forward*Time.fixedDeltaTime;
			if(hittime < 1f)
			{
				hittime+=Time.fixedDeltaTime;
			}
			RaycastHit hit;
			// The ray reaches 0.15 units ahead.
			if(Physics.Raycast(transform.position,transform.forward,out hit,0.15f))
			{
				if(hit.transform.tag.StartsWith("Block") || hit.transform.tag.StartsWith("Object"))
				{
					// direction cycles 0, 90, 180, 270 and back to 0.
					direction+=90;
					if(direction >= 360)
					{
						direction = 0;
					}
					if(direction <= 0)
					{
						direction = 0;
					}
					if(icon != null){
						// Setting the world rotation to the fixed angles in v keeps the marker's
						// orientation unchanged while the body turns.
						icon.rotation = Quaternion.Euler(v);
					}
					transform.rotation = Quaternion.Euler(new Vector3(0f,direction,0f));
				}
			}
			yield return new WaitForFixedUpdate ();
		}
	}
	public void OnTriggerEnter(Collider coll) {
		if (coll.CompareTag ("Player") && hittime >= 1f)
		{
			if(!pv.isMine){
				Player_Controller PC = coll.GetComponent<Player_Controller> ();
				if(PC.pv.isMine)
				{
					hittime = 0f;
					// A snakefriend player takes no damage but still restarts the one-second
					// cooldown.
					if(!PC.snakefriend){
						PC.Hit (1);
						if(pv != null && PC.Alive)
						{
							pv.RPC("HittingPlayer", PhotonTargets.All,PC.PlayerName);
						}
					}
				}
			}
		}
	}
}

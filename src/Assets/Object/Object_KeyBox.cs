/*
 * A locked box that opens when the local player touches it while holding a key. If it is still
 * unopened after a countdown set by stage, it spawns a key pickup in front of itself instead.
 * Setting must be called to choose the countdown and start DeleteThread. OnTriggerEnter starts
 * Startthread, which sinks the box and then destroys it. The shared clear flag stops the key drop
 * and enables the sinking.
 */
using UnityEngine;
using System.Collections;

public class Object_KeyBox : MonoBehaviour {
    bool clear;
	Vector3 v;
	float time = 1f;
	float deletetime = 1000f;
	bool delete = true;
	/// <summary>
	/// Stages 0 to 7 each map to a countdown, for example stage 3 gives 700; any other stage keeps
	/// the default of 1000.
	/// </summary>
	public void Setting(int stage) {
		if (stage == 0) {
			deletetime = 100f;
		}else if (stage == 1) {
			deletetime = 200f;
		}else if (stage == 2) {
			deletetime = 400f;
		}else if (stage == 3) {
			deletetime = 700f;
		}else if (stage == 4) {
			deletetime = 1000f;
		}else if (stage == 5) {
			deletetime = 1400f;
		}else if (stage == 6) {
			deletetime = 2000f;
		}else if (stage == 7) {
			deletetime = 2500f;
		}
		StartCoroutine ("DeleteThread");
	}
    IEnumerator DeleteThread() {
		while (delete) {
			// The countdown pauses while the local player's transform is null.
			if(GameManager.GM.PlayerTransform != null)
			{
				deletetime-=Time.fixedDeltaTime;
			}
			if(deletetime <= 0f && !clear)
			{
				// Clearing delete before the spawn ends the loop, so at most one key is dropped.
				delete = false;
				// The key is placed at ground height, one unit toward negative z from the box.
				GameObject go = Instantiate(Resources.Load("Map/Key"),new Vector3(transform.position.x,0f,transform.position.z-1f), Quaternion.identity) as GameObject;
				go.transform.parent = GameManager.GM.MM.mh;
			}
			yield return new WaitForFixedUpdate();
		}
    }
	IEnumerator Startthread() {
		while (true) {
			if(clear)
			{
				time -= Time.fixedDeltaTime;
				// The box sinks 2 units per second along its up axis while its first child rises 1
				// unit per second; since time starts at 1, the object is destroyed after about one
				// second.
				transform.position += -transform.up*Time.fixedDeltaTime*2f;
				transform.GetChild(0).position += transform.up*Time.fixedDeltaTime;
				if(time <= 0f)
				{
					Destroy(gameObject);
				}
			}
			yield return new WaitForFixedUpdate ();
		}
	}
	public void OnTriggerEnter(Collider coll) {
		if (coll.CompareTag ("Player")) {
			// Only the client that owns the touching avatar reacts; remote avatars do nothing
			// here.
			if (coll.GetComponent<PhotonView> ().isMine) {
				if(GameManager.GM.Key)
				{
					AudioSource AS = GetComponent<AudioSource>();
					AS.Play();
					clear = true;
					v = new Vector3(transform.position.x,transform.position.y-2f,transform.position.z);
					StartCoroutine("Startthread");
					coll.GetComponent<Player_Controller>().useKey();
				}else
				{
					ViewManager.VM.AlertText2.addText(LangManager.LM.getLang("NeedKey"),2f);
				}
			}
		}
	}
}

/*
 * Counts the owner's physics steps and removes the networked object with PhotonNetwork.Destroy
 * after Destroytime seconds. On clients that do not own it, the component destroys itself, so only
 * the owner ever runs the countdown.
 */
using UnityEngine;
using System.Collections;

public class Object_Skill_Destroy : MonoBehaviour {
	PhotonView pv;
	float time;
	public float Destroytime = 60f;
	// Use this for initialization
	void Start () {
		StartCoroutine ("Startthread");
	}
	IEnumerator Startthread () {
		while (true) {
			if(pv == null)
			{
				pv = GetComponent<PhotonView>();
			}
			if(pv.isMine)
			{
				time += Time.fixedDeltaTime;
				if(time > Destroytime)
				{
					PhotonNetwork.Destroy(gameObject);
				}
			}else
			{
				Destroy(GetComponent<Object_Skill_Destroy>());
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

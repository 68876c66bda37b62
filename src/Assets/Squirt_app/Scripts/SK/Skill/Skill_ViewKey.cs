/*
 * Skill that starts its cooldown, plays its sound and points the main camera's Follow_Camera at
 * the object tagged Object_Key until a three-second timer ends, then hands the camera back to the
 * player.
 */
using UnityEngine;
using System.Collections;

public class Skill_ViewKey : MonoBehaviour {

		public Player_Controller PC;
		Skill_Cooltime SC;
		GameObject key;
		bool s;
		Follow_Camera FC;
		float eyetime;
	
		public void Key ()
		{
				if (SC == null) {
						SC = GetComponent<Skill_Cooltime> ();
				}
				SC.OnClicked ();
				if (FC == null) {
						FC = Camera.main.GetComponent<Follow_Camera> ();
				}
				s = true;
				if (key == null) {
						key = GameObject.FindGameObjectWithTag ("Object_Key");
				}
				eyetime = 3f;
				SoundManager.SM.ButtonSkill ();
				FC.Target = key.transform;
				transform.GetComponent<AudioSource> ().Play ();
				StartCoroutine ("exe");
		}

		private IEnumerator exe ()
		{
				// Each fixed step drains eyetime while holding vogan2 at 1.5; once the timer runs
				// out, the target and vogan2 are restored and the loop ends.
				while (s) {
						if (eyetime > 0) {
								eyetime -= Time.deltaTime;
								FC.vogan2 = 1.5f;
						} else {
								FC.Target = PC.transform;
								FC.vogan2 = 0;
								s = false;
						}
						yield return new WaitForFixedUpdate ();
				}
		}
}

/*
 * Keeps the player invincible until an eight-second timer from Start runs out, rewriting the flag
 * each fixed step, then clears it and destroys its own GameObject.
 */
using UnityEngine;
using System.Collections;

public class Skill_invincibility : MonoBehaviour {

		bool detect;
		public Player_Controller PC;
	float time = 8;

		private void Start ()
		{
				StartCoroutine ("Startthread");
		}

		private IEnumerator Startthread ()
		{
				while (true) {
						if (time > 0) {
								time -= Time.deltaTime;
								PC.invincibility = true;
						} else {
								PC.invincibility = false;
								Destroy (gameObject);
						}
						yield return new WaitForFixedUpdate ();
				}
		}
}

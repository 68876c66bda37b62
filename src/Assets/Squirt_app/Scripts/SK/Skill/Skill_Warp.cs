/*
 * Warp skill that moves the player onto another nearby player. Warp picks a target and starts the
 * warp coroutine. The coroutine shrinks the player's X and Z scale to nearly zero, moves the
 * player to the target, grows it back, and then restores the scale saved in Start.
 */
using UnityEngine;
using System.Collections;

public class Skill_Warp : MonoBehaviour {

		Transform PlayerManager;
		public Player_Controller PC;
		Skill_Cooltime SC;
		Transform t;
		Vector3 v;
		float x;
	bool w;
		bool wa = true;

		private void Start ()
		{
				PlayerManager = GameObject.Find ("PlayerManager").transform;
				v = PC.transform.localScale;
		}

		public void Warp ()
		{
				if (PlayerManager == null) {
						PlayerManager = GameObject.Find ("PlayerManager").transform;
				}
				if (SC == null) {
						SC = GetComponent<Skill_Cooltime> ();
				}
				// Past GatePoint[6] on Z no warp happens: an alert is shown instead and no
				// cooldown starts.
				if (PC.transform.position.z > GameManager.GM.MM.GatePoint [6].z) {
						ViewManager.VM.AlertText2.addText (LangManager.LM.getLang ("warp3stage"), 2f);
						return;
				}
				t = null;
				// Takes the first child, in order, that is not at the player's own position, has Z
				// below 119 and lies more than 5 but less than 25 units away; setting i to
				// childCount ends the loop.
				for (int i = 0; i < PlayerManager.childCount; i++) {
						Transform player = PlayerManager.GetChild (i);
						if (PC.transform.position != player.position) {
								if (player.position.z < 119) {
										float f = Vector3.Distance (player.transform.position, PC.transform.position);
										if (f > 5 && f < 25) {
												t = player;
												i = PlayerManager.childCount;
										}
								}
						}
				}
				if (t != null) {
						SC.OnClicked ();
						wa = true;
						w = false;
						PC.transform.localScale = v;
						x = v.x;
						
						StartCoroutine ("warp");
						SoundManager.SM.ButtonSkill ();
				} else {
						ViewManager.VM.AlertText2.addTextDonstart (LangManager.LM.getLang ("notwarp"), 2f);
				}
		}

		private IEnumerator warp ()
		{
				while (wa) {

						if (!w) {
								if (x >= 0.1f) {
										// Scale shrinks and grows at 3 units per second, so from a
										// starting width of 1 the shrink takes about a third of a
										// second before the move.
										x -= Time.fixedDeltaTime * 3f;
										PC.transform.localScale = new Vector3 (x, PC.transform.localScale.y, x);
								} else {
										GetComponent<AudioSource> ().Play ();
										PC.transform.position = t.position;
										w = true;
								}
						} else {
								if (x <= 1.4f) {
										x += Time.fixedDeltaTime * 3f;
										PC.transform.localScale = new Vector3 (x, PC.transform.localScale.y, x);
								} else {
										PC.transform.localScale = v;
										wa = false;
								}
						}
						
						yield return new WaitForFixedUpdate ();
				}
		}
}

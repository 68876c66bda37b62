/*
 * Queued alert label. A fixed-step coroutine shows queued texts one at a time: it fades each one
 * in, holds it, then fades it out, playing AC or AC2 as each starts.
 */
using UnityEngine;
using System.Collections;

public class UI_AlertText : MonoBehaviour
{
		public bool AlertSound;
		public AudioClip AC;
		public AudioClip AC2;
		private UILabel UL;
		private bool alertstart;
		private float alerttime = 2;
		private bool view;
		private System.Collections.ArrayList Q = new System.Collections.ArrayList ();
		private float boost = 1;

		// Use this for initialization
		void Start ()
		{
				UL = GetComponent<UILabel> ();
				StartCoroutine ("AlertThread");
				UL.text = " ";
		}

		public void addText (string s, float t)
		{
				Q.Add (new object[]{s,t});
		}

		public void addTextDonstart (string s, float t)
		{
				// Adds only while the queue holds at most one entry, so these alerts cannot pile
				// up.
				if (Q.Count <= 1) {
						Q.Add (new object[]{s,t});
				}
		}

		private IEnumerator AlertThread ()
		{
				while (true) {

						if (!alertstart) {
								if (Q.Count > 0) {
										// A backlog speeds display: boost is 1 plus 0.1 per queued
										// entry, counting the one being taken, capped at 2, so
										// three waiting gives 1.3.
										boost = 1 + Q.Count * 0.1f;
										if (boost > 2) {
												boost = 2;
										}
										object[] s = Q [0] as object[];
										alerttime = (float)s [1];
										UL.text = s [0] as string;
										Q.RemoveAt (0);
										alertstart = true;
										view = false;
										UL.alpha = 0;
										if (AlertSound) {
												SoundManager.SM.PlayAudio (AC);
										} else {
												SoundManager.SM.PlayAudio (AC2);
										}
								}
						} else {
								if (!view) {
										UL.alpha += Time.fixedDeltaTime * 2 * boost;
										if (UL.alpha >= 1) {
												view = true;
										}
								} else {
										// The duration is consumed at boost rate, and the last
										// second doubles as the fade-out because alpha follows the
										// remaining time below 1.
										alerttime -= Time.fixedDeltaTime * boost;
										if (alerttime >= 1) {
												UL.alpha = 1;
										} else {
												UL.alpha = alerttime;
										}
										if (UL.alpha <= 0) {
												alertstart = false;
										}

								}
						}
						yield return new WaitForFixedUpdate ();
				}
		}
}

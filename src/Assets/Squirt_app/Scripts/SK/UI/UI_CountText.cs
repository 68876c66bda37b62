/*
 * Second-by-second countdown label that plays AC on each tick and blanks itself after showing
 * zero.
 */
using UnityEngine;

public class UI_CountText : MonoBehaviour {

		public AudioClip AC;
		UILabel UL;
		int count;

		void Start ()
		{
				UL = GetComponent<UILabel> ();
				UL.text = " ";

		}

		public void setCount (int t)
		{
				if (count <= 0) {
						count = t;
						Invoke ("pcount", 1);
				}
		}

		public void dontCount ()
		{
				count = 0;
		}

		void pcount ()
		{
				// setCount(3) shows 2, 1 and 0 at one-second steps, then blanks on the fourth
				// call; dontCount ends it at the next tick.
				count--;
				UL.text = count + "";
				if (count > -1) {
						SoundManager.SM.PlayAudio (AC);
						Invoke ("pcount", 1);
				} else {
						UL.text = " ";
				}
		}

		public void setCountTimestamp (int t)
		{
				if (count <= 0) {
						count = (int)(t - PhotonNetwork.time);
						if (count > 0) {
								Invoke ("pcount", 1);
						}
				}
		}
}

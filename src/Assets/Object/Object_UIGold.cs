/*
 * A UI gold counter that starts once Setting is called. After 1.5 s it lowers the label by one and
 * adds one gold to GameManager each physics step, playing the clip on multiples of 4. It destroys
 * itself one second after reaching zero.
 */
using UnityEngine;
using System.Collections;

public class Object_UIGold : MonoBehaviour {

	public UILabel UL;
	int gold =5;
	bool gets;
	int setgold = 5;
	float time=1.5f;
	public AudioSource AS;
	void Start () {
		StartCoroutine ("Startthread");
	}
	IEnumerator Startthread () {
		while (true) {
			if (gets) {
				if (time > 0f) {
					time -= Time.fixedDeltaTime;
				} else {
					gold --;
					if (gold % 4 == 0) {
						AS.Play ();
					}
					UL.text =gold.ToString ();
					GameManager.GM.addGold(1);
				}
				// With Setting(0) or less, this ends the payout on the first step without adding
				// any gold.
				if (gold <= 0) {
					Invoke("des",1f);
					gets = false;
				}
			}
			yield return new WaitForFixedUpdate ();
		}
	}
	void des () {
		Destroy (gameObject);
	}
	public void Setting(int g) {
		UL.text = g.ToString ();
		gold = g;
		setgold = g;
		gets = true;
	}
}

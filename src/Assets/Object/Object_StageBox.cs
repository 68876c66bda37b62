/*
 * A label that follows above the player and pays out a stage reward. Setting writes the title and,
 * except for stage 9 which reads Maze Clear, applies a 20% bonus when StageBounus20 is set. It
 * then starts Startthread. After a 2 s delay, the coroutine spawns one gold pickup per interval
 * until the gold runs out, then one exp pickup carrying all the exp. It destroys itself when both
 * are spent or when the player is gone.
 */
using UnityEngine;
using System.Collections;

public class Object_StageBox : MonoBehaviour {
	float time = 2f;
	int oexp;
	int ogold;
	Transform oPlayer;
	public tk2dTextMesh tk;
	float t;
	Vector3 v;
	bool bounus20;
	public void Setting(int exp,int gold,Transform player,int stage) {
		System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder ();
		if (stage == 9) {
			stringBuilder.Append ("Maze Clear");
		} else {
			GetComponent<AudioSource>().Play();
			stringBuilder.Append (stage);
			stringBuilder.Append (" Stage Clear");
			if (player.GetComponent<Player_Controller> ().StageBounus20) {
				bounus20=true;
			}
		}
		tk.text = stringBuilder.ToString ();
			oexp = exp;
			ogold = gold;
		if (bounus20) {
			// Example: exp 50 becomes 60, and gold 13 becomes 15 because 15.6 is truncated.
			oexp = (int)(oexp*1.2f);
			ogold = (int)(gold*1.2f);
		}
		// The gold interval is 0.4 - t, with t capped at 0.37. For example, 20 gold gives t = 0.1
		// and a 0.3 s gap, while 74 or more gold gives 0.03 s.
		t = ogold * 0.005f;
		oPlayer = player;
		StartCoroutine("Startthread");
	}
	IEnumerator Startthread() {
		while (true) {
			if(oPlayer == null)
			{
				Destroy(gameObject);
				yield break;
			}
			transform.position = new Vector3 (oPlayer.position.x, oPlayer.position.y + 2f, oPlayer.position.z);
			if (time > 0f) {
				// Counts down by deltaTime even though the loop waits for fixed steps.
				time -= Time.deltaTime;
			} else {
				if(ogold > 0){
					GameObject go = Instantiate( Resources.Load("Map/Gold2"), oPlayer.transform.position ,Quaternion.identity) as GameObject;
					go.GetComponent<Object_Gold>().Set(oPlayer);
					ogold --;
					if(t > 0.37f)
					{
						t = 0.37f;
					}
					time = 0.4f-t;
				}else if (oexp > 0) {
					GameObject go = Instantiate( Resources.Load("Map/Exp2"), oPlayer.transform.position ,Quaternion.identity) as GameObject;
					go.GetComponent<Object_Exp>().setting(oexp);
					oexp = 0;
					time = 2f;
				}
			if(oexp <= 0 && ogold <= 0)
				{
					Destroy(gameObject);
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

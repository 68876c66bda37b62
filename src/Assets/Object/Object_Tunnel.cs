/*
 * A stage gate that fires once, on the client whose own player enters it. It increments the
 * encrypted clear counter for the stage, sets the gate index and broadcasts Gatepass. It then
 * spawns a StageBox with rewards scaled by room size, keeps the best clear time, and places or
 * moves the save point beside the tunnel.
 */
using UnityEngine;
public class Object_Tunnel : MonoBehaviour {
	public int stage = 1;
	bool active;
	public void OnTriggerEnter(Collider coll) {
		if (coll.CompareTag ("Player")) {
			if (!active) {
				PhotonView pv = coll.GetComponent<PhotonView> ();
				if (pv.isMine) {
					active = true;
					System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder ();
					// Keys are built as PrefsKey plus StageClear or StageTime plus the stage
					// number.
					stringBuilder.Append (PrefsManager.PrefsKey);
					stringBuilder.Append ("StageClear");
					stringBuilder.Append (stage.ToString ());

					AvoEx.EncryptPrefs.SetInt (stringBuilder.ToString (), AvoEx.EncryptPrefs.GetInt (stringBuilder.ToString (), 0) + 1);
					GameManager.GM.gate = stage-1;
					pv.RPC ("Gatepass",PhotonTargets.All,stage);
					GameObject Score = Instantiate (Resources.Load ("Map/StageBox"), coll.transform.position, Quaternion.identity) as GameObject;
					// Example: with 4 players p = 1.4. At stage 2, gold = (int)(2*4*1.4) = 11, and
					// exp with a roll of 6 (the int range 5 to 7) is (int)(2*8.4*2.3) = 38.
					float p = PhotonNetwork.room.playerCount*0.1f+1f;
					if(GameManager.GM.offline)
					{
						p = 0.5f;
					}
					if(p > 2.1f)
					{
						p = 2.1f;
					}
					Score.GetComponent<Object_StageBox>().Setting (
						(int)(stage * (Random.Range (5, 8)*p)*2.3f),
						(int)(stage * 4 * p), coll.transform,stage);
					GameManager.GM.MM.waypointtime = coll.GetComponent<Player_Controller> ().Playtime;
					System.Text.StringBuilder stringBuilder1 = new System.Text.StringBuilder ();
					stringBuilder1.Append (PrefsManager.PrefsKey);
					stringBuilder1.Append ("StageTime");
					stringBuilder1.Append (stage.ToString ());
					// With no stored time the default is 10000, so a time is written only when it
					// beats the stored value or that default.
					if (GameManager.GM.MM.waypointtime < AvoEx.EncryptPrefs.GetInt (stringBuilder1.ToString (), 10000)) {
						AvoEx.EncryptPrefs.SetInt (stringBuilder1.ToString (),(int) GameManager.GM.MM.waypointtime);
					}
					if (GameManager.GM.MM.SavePoint == null) {
						// A new save point sits at height 0.5, tilted 35 degrees, while an
						// existing one is moved to height 1.
						GameObject save = Instantiate (Resources.Load ("Map/SavePoint"), new Vector3(transform.position.x + 0.5f, 0.5f, transform.position.z + 0.25f),Quaternion.Euler (new Vector3(35f,0f,0f))) as GameObject;
						save.transform.parent = GameManager.GM.MM.mh;
						GameManager.GM.MM.SavePoint = save;
					} else {
						GameManager.GM.MM.SavePoint.transform.position = new Vector3 (transform.position.x + 0.5f, 1f, transform.position.z + 0.25f);
					}
				}
			}
		}
	}
}

/*
 * Finishes the maze for the local player when it enters this trigger, once per game through
 * MazeGoal. It works out the rank and spawns a stage box reward scaled by player count. It then
 * places a networked flag near the end zone and updates the saved counters and best time.
 */
using UnityEngine;
using System.Text;

public class Trigger_End : MonoBehaviour
{
		public void OnTriggerEnter (Collider coll)
		{
				if (coll.CompareTag ("Player") && coll.GetComponent<PhotonView>().isMine) {
						Player_Controller P = coll.GetComponent<Player_Controller> ();
						if (!GameManager.GM.MazeGoal) {
								if (GameManager.GM.MM.rankflag != null) {
										bool b = false;
										for (int i = 0; i < GameManager.GM.MM.rankflag.childCount; i++) {
												// If any flag already has rank 0, this player's rank
												// becomes the flag count; otherwise rank stays 0 and
												// the first-finisher branch runs.
												if (GameManager.GM.MM.rankflag.GetChild (i).GetComponent<Object_Flag> ().rank == 0) {
														b = true;
												}
										}
										int rank = 0;
										if (b) {
												rank = GameManager.GM.MM.rankflag.childCount;
										}
										GameManager.GM.MazeGoal = true;
										// Reward scale is 1 plus 0.1 per child of PM, forced to
										// 0.5 offline and capped at 2.1: 5 children give 1.5,
										// while 15 would give 2.5 and are capped.
										float f = GameManager.GM.PM.childCount * 0.1f + 1;
										if (GameManager.GM.offline) {
												f = 0.5f;
										}
										if (f > 2.1f) {
												f = 2.1f;
										}
										// Instantiation data sent with the flag: player name,
										// rank, owner id and network time.
										object[] s = new object[] {
												P.PlayerName,
												rank,
												P.pv.ownerId,
												PhotonNetwork.time
										};
										GameObject GO = Instantiate (Resources.Load ("Map/StageBox"), coll.transform.position, Quaternion.identity) as GameObject;
										if (rank == 0) {
												StringBuilder SB = new StringBuilder ();
												SB.Append (PrefsManager.PrefsKey);
												SB.Append ("MazeFirst");
												AvoEx.EncryptPrefs.SetInt (SB.ToString (), AvoEx.EncryptPrefs.GetInt (SB.ToString (), 0) + 1);
										
												P.Gamefinish (); 
												// Integer Random.Range excludes its maximum, so the
												// first amount is 8 to 11 times 25 times f; with f
												// at 1.5 that is 300 to 412 after truncation.
												GO.GetComponent <Object_StageBox> ().Setting ((int)(Random.Range (8, 12) * 25 * f), (int)(Random.Range (70, 100) * f), coll.transform, 9);
					
												// The flag lands at a random point within 2 units of
												// the end zone on X and Z, at height 0.
												GameObject F = PhotonNetwork.Instantiate ("Map/Flag", new Vector3 (Random.Range (GameManager.GM.MM.EndZone.transform.position.x - 2, GameManager.GM.MM.EndZone.transform.position.x + 2), 0, Random.Range (GameManager.GM.MM.EndZone.transform.position.z - 2, GameManager.GM.MM.EndZone.transform.position.z + 2)), Quaternion.identity, 0, s);
										} else {
												GO.GetComponent <Object_StageBox> ().Setting ((int)(Random.Range (7, 12) * 17 * f), (int)(Random.Range (49, 65) * f), coll.transform, 9);

												GameObject F = PhotonNetwork.Instantiate ("Map/Flag2", new Vector3 (Random.Range (GameManager.GM.MM.EndZone.transform.position.x - 2, GameManager.GM.MM.EndZone.transform.position.x + 2), 0, Random.Range (GameManager.GM.MM.EndZone.transform.position.z - 2, GameManager.GM.MM.EndZone.transform.position.z + 2)), Quaternion.identity, 0, s);
										}
										StringBuilder SB2 = new StringBuilder ();
										SB2.Append (PrefsManager.PrefsKey);
										SB2.Append ("MazeClear");
										AvoEx.EncryptPrefs.SetInt (SB2.ToString (), AvoEx.EncryptPrefs.GetInt (SB2.ToString (), 0) + 1);

										StringBuilder SB3 = new StringBuilder ();
										SB3.Append (PrefsManager.PrefsKey);
										SB3.Append ("MazeTime");
										// Best time defaults to 10000 when none is saved and is
										// overwritten only by a smaller Playtime.
										if (P.Playtime < AvoEx.EncryptPrefs.GetInt (SB3.ToString (), 10000)) {
												AvoEx.EncryptPrefs.SetInt (SB3.ToString (), (int)P.Playtime);
										}
								}
						}
				}
	
		}

}

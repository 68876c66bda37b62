/*
 * A pickup that spins in place until a player touches it, then follows that player while it spins
 * faster for one second and removes itself. For the local player it also adds one Skill_Bomb
 * button to the item grid.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Item_Bomb : MonoBehaviour {

	private float time = 1f;
	private bool getItem = false;
	/// <summary>
	/// Rotation per fixed step: v while idle, v2 after pickup.
	/// </summary>
	private Vector3 v = new Vector3 (0, 3, 0);
	private Vector3 v2 = new Vector3 (0, 12, 0);
	private Transform player;
	public GameObject Cube;

	// Use this for initialization
	void Start () {
		StartCoroutine ("Startthread");
	}

	IEnumerator Startthread() {
		while (true) {
			if(getItem) {
				// Hovers 1.5 units above the collector; time counts the one-second display down in
				// fixed steps.
				transform.position = new Vector3(player.position.x,player.position.y + 1.5f,player.position.z);
				transform.Rotate(v2);
				time -= Time.fixedDeltaTime;
				if(time <= 0f) {
					Destroy(gameObject);
				}
			} else {
				transform.Rotate(v);
			}
			
			yield return new WaitForFixedUpdate();
		}
	}
	/// <summary>
	/// The getItem check lets each pickup be collected once; remote players' collisions only play
	/// the visual part.
	/// </summary>
	public void OnTriggerEnter(Collider coll) {

		if(coll.CompareTag("Player")) {
			if(!getItem) {
				if(coll.GetComponent<PhotonView>().isMine) {
					GetComponent<AudioSource>().Play();
					player = coll.transform;
					getItem = true;
					bool chk = false;
					for (int i=0;i<GameManager.GM.ItemGrid.childCount;i++) {  
						// A Skill_Bomb already in the grid is matched by name prefix, which also
						// covers Instantiate's "(Clone)" suffix, so at most one bomb button
						// exists.
						if (GameManager.GM.ItemGrid.GetChild(i).name.StartsWith ("Skill_Bomb")) {
							chk = true;
							i = GameManager.GM.ItemGrid.childCount;
						}
					}
					
					if (!chk) {
						GameObject go = Instantiate (Resources.Load ("Skill/Skill_Bomb"), GameManager.GM.ItemGrid) as GameObject;
						go.transform.localPosition = SkillManager.SM.positionItem (GameManager.GM.ItemGrid.childCount);
						go.transform.localScale = new Vector3 (1f, 1f, 1f);
						Skill_Bomb sc = go.GetComponent<Skill_Bomb> ();
						sc.PC = coll.GetComponent<Player_Controller>();
						Skill_Cooltime sc2 = go.GetComponent<Skill_Cooltime> ();
						// The button is set as single-use, and its cooldown does not start on
						// creation.
						sc2.once = true;
						sc2.cooltimeStart = false;
					}
					// The Cube is removed at once in both branches, so only the spinning holder
					// stays while it follows the player.
					Destroy(Cube);
				} else {
					player = coll.transform;
					getItem = true;
					Destroy(Cube);
				}
			}
		}
	}
}

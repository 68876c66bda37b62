/*
 * A pickup parented under the map holder that removes itself after 30 seconds if untouched. A
 * local player with mushroomman gets a speed-up skill icon in the passive grid, and any other
 * local player gets a poison effect linked to this view. A remote avatar gets a poison effect
 * without a view, so every client removes its copy of the mushroom.
 */
using UnityEngine;

public class Object_Mushroom : MonoBehaviour {
	public PhotonView pv;
	// Use this for initialization
	void Start () {
		transform.parent = GameManager.GM.MM.mh;
		Invoke ("des", 30f);
	}
	public void OnTriggerEnter(Collider coll) {
		if (coll.CompareTag ("Player")) {
			Player_Controller PC = coll.GetComponent<Player_Controller> ();
			if (PC.pv.isMine) {
				if(PC.mushroomman)
				{
					GameObject buff = Instantiate (Resources.Load ("Skill/Skill_SpeedUp"), GameManager.GM.SkillGridPassive) as GameObject;
					// The slot is computed after instantiation, so the child count already
					// includes the new icon.
					buff.transform.localPosition=SkillManager.SM.positionpassive(GameManager.GM.SkillGridPassive.childCount);
					buff.transform.localScale = new Vector3(0.6f,0.6f,0.6f);
					buff.GetComponent<SkillSpeedUp>().PC = coll.GetComponent<Player_Controller>();
				}else
				{
					GameObject buff = Instantiate (Resources.Load ("Map/Object_Poison"), PC.transform) as GameObject;
					buff.transform.localPosition = new Vector3(0f,0.3f,0f);
					if(pv != null){
						buff.GetComponent<Object_Poison>().pv = pv;
					}
				}
				Destroy(gameObject);
			} else {
				GameObject buff = Instantiate (Resources.Load ("Map/Object_Poison"), PC.transform) as GameObject;
				buff.transform.localPosition = new Vector3(0f,0.3f,0f);
				Destroy(gameObject);
			}
		}
	}
	void des() {
		Destroy(gameObject);
	}
}

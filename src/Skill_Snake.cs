/*
 * Snake starts the cooldown and stores the player's x and z at y 0 in v. Spwan then spawns the
 * networked Map/Player_Snake there, parented under PC.PS.
 */
using UnityEngine;

public class Skill_Snake : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;
	Vector3 v;

	public void Snake()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		SC.OnClicked();
		v = new Vector3(PC.transform.position.x, 0f, PC.transform.position.z);
		Spwan();
		SoundManager.SM.ButtonSkill();
	}

	void Spwan()
	{
		GameObject go = PhotonNetwork.Instantiate("Map/Player_Snake", v, Quaternion.identity, 0);
		go.transform.parent = PC.PS;
	}

}

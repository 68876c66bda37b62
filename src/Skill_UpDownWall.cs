/*
 * Wall starts the cooldown and spawns the networked Map/UpDownWall at the player's x and z with y
 * -1, using the player's rotation. It parents the wall under PC.PS.
 */
using UnityEngine;

public class Skill_UpDownWall : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;
	Vector3 v;

	public void Wall()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		SC.OnClicked();
		v = new Vector3(PC.transform.position.x, -1f, PC.transform.position.z);
		GameObject go = PhotonNetwork.Instantiate("Map/UpDownWall", v, PC.transform.rotation, 0);
		go.transform.parent = PC.PS;
		SoundManager.SM.ButtonSkill();
	}
}

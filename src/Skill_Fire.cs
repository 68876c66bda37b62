/*
 * Fire starts the cooldown and spawns the networked Map/Player_Fire at the player's x and z on the
 * plane y = 0. It parents the new object under PC.PS and plays the skill sound.
 */
using UnityEngine;

public class Skill_Fire : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;
	Vector3 v;

	public void Fire()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		SC.OnClicked();
		v = new Vector3(PC.transform.position.x, 0f, PC.transform.position.z);
		// PhotonNetwork로 Prefab을 생성한다. Prefab의 경로 + 생성위치 + 회전 + 그룹
		GameObject go = PhotonNetwork.Instantiate("Map/Player_Fire", v, Quaternion.identity, 0);
		go.transform.parent = PC.PS;
		SoundManager.SM.ButtonSkill();
	}
}

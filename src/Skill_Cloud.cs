/*
 * Cloud starts the cooldown and spawns the networked Map/Object_Cloud at the player's x and z,
 * with y fixed at 1.5. It parents the new object under PC.PS.
 */
using UnityEngine;

public class Skill_Cloud : MonoBehaviour
{
	public Player_Controller PC;
	Skill_Cooltime SC;
	Vector3 v;

	public void Cloud()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		SC.OnClicked();
		v = new Vector3(PC.transform.position.x, 1.5f, PC.transform.position.z);

		GameObject go = PhotonNetwork.Instantiate("Map/Object_Cloud", v, Quaternion.identity, 0);
		go.transform.parent = PC.PS;
		SoundManager.SM.ButtonSkill();
	}
}

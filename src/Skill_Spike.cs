/*
 * Spike starts the cooldown and spawns the networked Map/Player_Spike at the player's x and z on y
 * 0, facing the player's direction. It parents the object under PC.PS and disables the BoxCollider
 * on its second child.
 */
using UnityEngine;

public class Skill_Spike : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;
	Vector3 v;

	public void Spike()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		SC.OnClicked();
		v = new Vector3(PC.transform.position.x, 0f, PC.transform.position.z);

		GameObject go = PhotonNetwork.Instantiate("Map/Player_Spike", v, PC.transform.rotation, 0);
		go.transform.parent = PC.PS;
		go.transform.GetChild(1).GetComponent<BoxCollider>().enabled = false;
		SoundManager.SM.ButtonSkill();
	}
}

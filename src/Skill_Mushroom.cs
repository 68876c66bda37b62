/*
 * Mushroom starts the cooldown and has every client run the MushroomThrow RPC one unit above the
 * player, then plays the skill sound.
 */
using UnityEngine;

public class Skill_Mushroom : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;
	Vector3 v;

	public void Mushroom()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		SC.OnClicked();
		v = new Vector3(PC.transform.position.x, 0f, PC.transform.position.z);

		PC.pv.RPC("MushroomThrow", PhotonTargets.All, new Vector3(PC.transform.position.x, PC.transform.position.y + 1f, PC.transform.position.z));
		SoundManager.SM.ButtonSkill();
	}
}

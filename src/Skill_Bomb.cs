/*
 * Bomb plays the skill sound, starts the cooldown and has every client run the BombThrow RPC at a
 * point one unit above the player.
 */
using UnityEngine;

public class Skill_Bomb : MonoBehaviour
{
	public Player_Controller PC;
	Skill_Cooltime SC;

	public void Bomb()
	{
		SoundManager.SM.ButtonSkill();

		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		SC.OnClicked();

		PC.pv.RPC("BombThrow", PhotonTargets.All, new Vector3(PC.transform.position.x, PC.transform.position.y + 1f, PC.transform.position.z));
	}
}

/*
 * KeyMaker checks GameManager.GM.Key. When it is false, KeyMaker starts the cooldown, spawns
 * Map/KeyOnce at the player and sets MM.keymake; when it is true, it shows the keyexist alert
 * instead.
 */
using UnityEngine;

public class Skill_KeyMaker : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;

	private void Start()
	{
		// Once keymake is set, Start turns off the cooldown loop flag and bc, leaving this skill
		// unusable.
		if (GameManager.GM.MM.keymake)
		{
			if (SC == null)
			{
				SC = GetComponent<Skill_Cooltime>();
			}
			SC.exestart = false;
			SC.bc.enabled = false;
		}
	}

	public void KeyMaker()
	{
		SoundManager.SM.ButtonSkill();
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		if (!GameManager.GM.Key)
		{
			SC.OnClicked();
			Instantiate(Resources.Load("Map/KeyOnce"), PC.transform.position, Quaternion.identity);
			GameManager.GM.MM.keymake = true;
		}
		else
		{
			ViewManager.VM.AlertText2.addText(LangManager.LM.getLang("keyexist"), 3f);
		}
	}
}

/*
 * Key starts the cooldown, loads the Map/FindKey resource as a child of the player at local
 * position zero, and plays the skill sound.
 */
using UnityEngine;

public class Skill_FindKey : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;

	public void Key()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		SC.OnClicked();
		GameObject keyg = Instantiate(Resources.Load("Map/FindKey"), PC.transform) as GameObject;
		keyg.transform.localPosition = new Vector3(0f, 0f, 0f);
		SoundManager.SM.ButtonSkill();
	}
}

/*
 * Once a second HP_Regen compares HP with MaxHP. The first time it finds HP below the maximum, it
 * starts the cooldown and counts 30 further ticks. Then, with the cooldown done, it calls
 * HPHit(1), plays a sound and shows the hpregen alert.
 */
using UnityEngine;

public class Skill_Hpregen : MonoBehaviour
{
	int re;
	bool detect;
	public Player_Controller PC;
	Skill_Cooltime SC;

	void Start()
	{
		InvokeRepeating("HP_Regen", 1f, 1f);
	}

	void HP_Regen()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		if (GameManager.GM.HM.getHP() < GameManager.GM.HM.MaxHP && !detect)
		{
			detect = true;
			re = 0;
			SC.OnClicked();
		}
		if (!SC.Cool && re >= 30)
		{
			detect = false;
			re = 0;
			GameManager.GM.HM.HPHit(1);
			GetComponent<AudioSource>().Play();
			ViewManager.VM.AlertText2.addText(LangManager.LM.getLang("hpregen"), 2f);
		}
		if (re < 30 && detect)
		{
			re++;
		}
	}
}

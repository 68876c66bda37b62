/*
 * Dash starts a coroutine and the cooldown. The coroutine moves PC.cc 0.3 units along the player's
 * forward direction on each fixed step until 0.3 seconds of fixed time have passed; at a 0.02 s
 * step that is 15 moves.
 */
using UnityEngine;
using System.Collections;

public class Skill_Dash : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;

	float dash;
	bool s;
	
	public void Dash()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		// dash stays above zero only while a dash runs, so presses during it are ignored.
		if (dash <= 0f)
		{
			GetComponent<AudioSource>().Play();
			dash = 0.3f;
			s = true;
			StartCoroutine("exe");
			SC.OnClicked();
			SoundManager.SM.ButtonSkill();
		}
	}

	IEnumerator exe()
	{
		while (s)
		{
			if (dash > 0f)
			{
				PC.cc.Move(PC.transform.forward * 0.3f);
				dash -= Time.fixedDeltaTime;
			}
			else
			{
				s = false;
			}
			yield return new WaitForFixedUpdate();
		}
	}

}

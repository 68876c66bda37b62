/*
 * eye sets the Follow_Camera's vogan2 to 9 on each step for five seconds, then sets it back to 0.
 */
using UnityEngine;
using System.Collections;

public class Skill_Hawkeye : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;
	Follow_Camera FC;
	float eyetime;
	bool s;

	public void eye()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		if (FC == null)
		{
			FC = Camera.main.GetComponent<Follow_Camera>();
		}
		// eyetime stays above zero during a use, so presses made then do nothing.
		if (eyetime <= 0f)
		{
			GetComponent<AudioSource>().Play();
			eyetime = 5f;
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
			if (eyetime > 0f)
			{
				eyetime -= Time.deltaTime;
				FC.vogan2 = 9f;
			}
			else
			{
				FC.vogan2 = 0f;
				s = false;
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

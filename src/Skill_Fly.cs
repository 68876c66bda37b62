/*
 * Fly lifts the player for five seconds. Each fixed step it writes the player's y from f, which
 * starts at the current height and moves 0.01 per step.
 */
using UnityEngine;
using System.Collections;

public class Skill_Fly : MonoBehaviour
{
	public Player_Controller PC;
	Skill_Cooltime SC;

	bool s;
	float fly;
	float f;
	bool d = true;
	
	public void Fly()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		if (fly <= 0f)
		{
			GetComponent<AudioSource>().Play();
			d = true;
			fly = 5f;
			f = PC.transform.position.y;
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
			if (fly > 0f)
			{
				fly -= Time.fixedDeltaTime;
				// d sets the direction: rising past 1 turns it down and falling below 0.5 turns it
				// up, so once f reaches that band it keeps bobbing between about 0.5 and 1.
				if (d)
				{
					f += 0.01f;
					if (f > 1f)
					{
						d = false;
					}
				}
				else
				{
					f -= 0.01f;
					if (f < 0.5f)
					{
						d = true;
					}
				}
				PC.transform.position = new Vector3(PC.transform.position.x, f, PC.transform.position.z);
			}
			else
			{
				s = false;
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

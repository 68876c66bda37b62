/*
 * UpUp first charges for three seconds: add_move_speed is set to minus move_speed each step and
 * the Charge object follows the player. It then plays a2 and holds add_move_speed at 0.05 until
 * upup's 8.5 seconds run out, for 11.5 seconds in total.
 */
using UnityEngine;
using System.Collections;

public class Skill_UpUp : MonoBehaviour
{
	public Player_Controller PC;
	Skill_Cooltime SC;
	public GameObject Charge;

	float wait;
	float upup;
	bool s;

	public AudioSource AS;
	public AudioClip a1;
	public AudioClip a2;

	public void UpUp()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		// upup counts down only after the charge ends, so presses are ignored until the boost
		// finishes.
		if (upup <= 0f)
		{
			AS.clip = a1;
			AS.Play();
			wait = 3f;
			upup = 8.5f;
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
			if (wait > 0f)
			{
				wait -= Time.fixedDeltaTime;
				PC.add_move_speed = -PC.move_speed;
				Charge.SetActive(true);
				Charge.transform.position = PC.transform.position;
				if (wait <= 0f)
				{
					PC.add_move_speed = 0.05f;
					AS.clip = a2;
					AS.Play();
				}
			}
			else
			{
				upup -= Time.fixedDeltaTime;
				Charge.SetActive(false);
				if (upup <= 0f)
				{
					PC.add_move_speed = 0f;
					s = false;
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

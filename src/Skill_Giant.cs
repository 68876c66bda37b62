/*
 * giant grows the player toward scale 3 in exef, holds that size for five seconds in exe, then
 * shrinks back in exe2 to the base scale. Each coroutine starts the next by setting its loop flag.
 * Each growing or shrinking step sets PC.add_move_speed from the current scale.
 */
using UnityEngine;
using System.Collections;

public class Skill_Giant : MonoBehaviour {
	public Player_Controller PC;
	Skill_Cooltime SC;
	Vector3 v;
	bool vt;
	Vector3 v2 = new Vector3(3f, 3f, 3f);

	float invtime;
	bool s;
	bool s2;
	bool sf;

	public AudioSource AS;
	public AudioClip a1;
	public AudioClip a2;

	public void giant()
	{
		SoundManager.SM.ButtonSkill();
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		if (invtime <= 0f)
		{
			if (!vt)
			{
				// The base scale is saved only on the first use, so every later use restores to
				// that same scale.
				v = PC.transform.localScale;
				vt = true;
			}
			AS.clip = a1;
			AS.Play();
			invtime = 5f;
			sf = true;
			StartCoroutine("exef");
			SC.OnClicked();
		}
	}

	IEnumerator exe2()
	{
		while (s2)
		{
			PC.transform.localScale = Vector3.Lerp(PC.transform.localScale, v, Time.fixedDeltaTime);
			// At scale 3 this gives (3 - 1.5) * 0.075 = 0.1125, and the value falls as the player
			// shrinks.
			PC.add_move_speed = (PC.transform.localScale.x - 1.5f) * 0.075f;
			if (PC.transform.localScale.x <= v.x + 0.1f)
			{
				PC.transform.localScale = v;
				PC.add_move_speed = 0f;
				s2 = false;
			}
			yield return new WaitForFixedUpdate();
		}
	}

	IEnumerator exe()
	{
		while (s)
		{
			if (invtime > 0f)
			{
				invtime -= Time.fixedDeltaTime;
			}
			else
			{
				s = false;
				s2 = true;
				StartCoroutine("exe2");
				AS.clip = a2;
				AS.Play();
			}
			yield return new WaitForFixedUpdate();
		}
	}

	IEnumerator exef()
	{
		while (sf)
		{
			PC.transform.localScale = Vector3.Lerp(PC.transform.localScale, v2, Time.fixedDeltaTime);
			PC.add_move_speed = (PC.transform.localScale.x - 1.5f) * 0.04f;
			// Lerp only approaches 3, so the grow phase ends near 2.9 and snaps to v2.
			if (PC.transform.localScale.x >= 2.9f)
			{
				PC.transform.localScale = v2;
				s = true;
				sf = false;
				StartCoroutine("exe");
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

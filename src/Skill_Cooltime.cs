/*
 * Runs a skill's cooldown. OnClicked disables the button collider bc, resets cooltime to zero and
 * starts exe. exe raises cooltime on each fixed step and draws the remaining part into
 * ut.fillAmount; when cooltime reaches cooltimemax, active re-enables bc. Cool stays true while
 * the count runs. A skill marked once is destroyed on use and SkillManager re-sorts. With
 * cooltimeStart set, Start begins the count at cooltimestarttime.
 */
using UnityEngine;
using System.Collections;

public class Skill_Cooltime : MonoBehaviour {
	public float cooltimemax = 5f;
	public BoxCollider bc;
	public UITexture ut;
	float cooltime;
	float vogan;
	public bool nonsound;
	public bool cooltimeStart;
	public float cooltimestarttime;
	public bool exestart;
	public bool once;
	public bool StageDelay;
	UI_AlertText AT;

	[HideInInspector]
	public bool Cool;

	// Use this for initialization
	void Start () {
		// vogan equals 1 / cooltimemax, so cooltime * vogan is the elapsed fraction; with
		// cooltimemax 5, a cooltime of 2 gives fillAmount 1 - 0.4 = 0.6.
		vogan = (100f / cooltimemax) * 0.01f;
		if (!cooltimeStart)
		{
			ut.fillAmount = 0f;
			cooltime = cooltimemax;
		}
		else
		{
			bc.enabled = false;
			cooltime = cooltimestarttime;
			exestart = true;
			StartCoroutine("exe");
		}
	}

	IEnumerator exe()
	{
		while (exestart)
		{
			if (cooltime < cooltimemax)
			{
				Cool = true;
				ut.fillAmount = 1f - (cooltime * vogan);
				// With StageDelay the rate drops as the player's z passes later gate points,
				// falling to 0.3 past GatePoint[6]; a 5 s cooldown then takes about 16.7 s.
				if (StageDelay)
				{
					if (GameManager.GM.PlayerTransform.transform.position.z > GameManager.GM.MM.GatePoint[6].z)
					{
						cooltime += Time.fixedDeltaTime * 0.3f;
					}
					else if (GameManager.GM.PlayerTransform.transform.position.z > GameManager.GM.MM.GatePoint[5].z)
					{
						cooltime += Time.fixedDeltaTime * 0.4f;
					}
					else if (GameManager.GM.PlayerTransform.transform.position.z > GameManager.GM.MM.GatePoint[4].z)
					{
						cooltime += Time.fixedDeltaTime * 0.5f;
					}
					else if (GameManager.GM.PlayerTransform.transform.position.z > GameManager.GM.MM.GatePoint[3].z)
					{
						cooltime += Time.fixedDeltaTime * 0.6f;
					}
					else if (GameManager.GM.PlayerTransform.transform.position.z > GameManager.GM.MM.GatePoint[2].z)
					{
						cooltime += Time.fixedDeltaTime * 0.7f;
					}
					else if (GameManager.GM.PlayerTransform.transform.position.z > GameManager.GM.MM.GatePoint[1].z)
					{
						cooltime += Time.fixedDeltaTime * 0.8f;
					}
					else
					{
						cooltime += Time.fixedDeltaTime;
					}
				}
				else
				{
					cooltime += Time.fixedDeltaTime;
				}
				
				if (cooltime >= cooltimemax)
				{
					Cool = false;
					active();
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}

	public void OnClicked()
	{
		if (!nonsound)
		{
			SoundManager.SM.ButtonSkill();
		}
		bc.enabled = false;
		cooltime = 0f;
		exestart = true;
		if (once)
		{
			ut.fillAmount = 0f;
			SkillManager.SM.skillSort();
			Destroy(gameObject);
		}
		else
		{
			StartCoroutine("exe");
		}
	}

	void active()
	{
		bc.enabled = true;
		exestart = false;
	}

	public void Sound()
	{
		GetComponent<AudioSource>().Play();
	}
}

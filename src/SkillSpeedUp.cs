/*
 * Boosts PC.add_move_speed to 0.035 on every fixed step for five seconds from Start, then sets it
 * back to zero and destroys its own game object.
 */
using UnityEngine;
using System.Collections;

public class SkillSpeedUp : MonoBehaviour
{
	public Player_Controller PC;
	private Skill_Cooltime SC;
	bool s = false;
	float time = 5f;

	// Use this for initialization
	void Start()
	{
		s = true;
		StartCoroutine("exe");
	}

	IEnumerator exe()
	{
		while (s)
		{
			if (time > 0f)
			{
				time -= Time.fixedDeltaTime;
				PC.add_move_speed = 0.035f;
			}
			else
			{
				PC.add_move_speed = 0f;
				s = false;
				Destroy(gameObject);
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

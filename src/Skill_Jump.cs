/*
 * Jump sets the Jump animator flag and moves PC.cc up 0.1 on each fixed step. After 0.6 seconds,
 * counted with Time.deltaTime, it clears the flag.
 */
using UnityEngine;
using System.Collections;

public class Skill_Jump : MonoBehaviour {
	public Player_Controller PC;
	public AudioSource AS;
	Skill_Cooltime SC;
	float jumptime;
	bool s;
	
	public void Jump()
	{
		SoundManager.SM.ButtonSkill();
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		// jumptime stays above zero during a jump, so a second press then only plays the button
		// sound.
		if (jumptime <= 0f)
		{
			AS.Play();
			jumptime = 0.6f;
			PC.ani.SetBool("Jump", true);
			s = true;
			StartCoroutine("exe");
			SC.OnClicked();
		}
	}

	IEnumerator exe()
	{
		while (s)
		{
			if (jumptime > 0f)
			{
				PC.cc.Move(new Vector3(0f, 0.1f, 0f));
				jumptime -= Time.deltaTime;
			}
			else
			{
				PC.ani.SetBool("Jump", false);
				s = false;
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

/*
 * eye points the Follow_Camera at another child of PlayerManager for four seconds, then returns
 * the camera to the player and sets vogan2 to 0. getPlayer picks random children until it finds
 * one whose position differs from the player's. It then sets vogan2 to 4 and announces that
 * player's name.
 */
using UnityEngine;
using System.Collections;

public class Skill_ViewAnother : MonoBehaviour
{
	public Player_Controller PC;
	Skill_Cooltime SC;
	Follow_Camera FC;
	Transform PlayerManager;
	float eyetime;
	bool s;
	int i;

	void Start()
	{
		PlayerManager = GameObject.Find("PlayerManager").transform;
	}

	public void eye()
	{
		if (PlayerManager == null)
		{
			PlayerManager = GameObject.Find("PlayerManager").transform;
		}
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		if (FC == null)
		{
			FC = Camera.main.GetComponent<Follow_Camera>();
		}
		if (eyetime <= 0f)
		{
			i = 0;
			FC.Target = getPlayer();
			eyetime = 4f;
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
			}
			else
			{
				FC.Target = PC.transform;
				FC.vogan2 = 0f;
				s = false;
			}
			yield return new WaitForFixedUpdate();
		}
	}

	Transform getPlayer()
	{
		while (true)
		{
			// i restarts at 0 in eye. If no child's position differs from the player's, the
			// eleventh pick is returned with the noviewanother alert; that pick may be the player
			// itself.
			i++;
			Transform t = PlayerManager.GetChild(Random.Range(0, PlayerManager.childCount));
			if (i > 10)
			{
				ViewManager.VM.AlertText2.addText(LangManager.LM.getLang("noviewanother"), 2f);
				return t;
			}
			if (t.position != PC.transform.position)
			{
				FC.vogan2 = 4f;
				
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append(t.GetComponent<Player_Controller>().PlayerName);
				sb.Append(LangManager.LM.getLang("viewanother"));
				ViewManager.VM.AlertText2.addText(sb.ToString(), 3.5f);
				GetComponent<AudioSource>().Play();
				return t;
			}
		}
	}
}

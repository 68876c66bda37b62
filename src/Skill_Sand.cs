/*
 * While SC is not cooling down, touching a Block_Sand object starts the cooldown, plays a sound
 * and turns its BoxCollider into a trigger. Leaving the object turns the collider back to solid.
 */
using UnityEngine;

public class Skill_Sand : MonoBehaviour
{
	public Skill_Cooltime SC;

	public void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag("Block_Sand"))
		{
			// if not cool
			if (!SC.Cool)
			{
				SC.OnClicked();
				GetComponent<AudioSource>().Play();
				// 트리거로 바꿈
				coll.GetComponent<BoxCollider>().isTrigger = true;
			}
		}
	}

	public void OnTriggerExit(Collider coll)
	{
		if (coll.CompareTag("Block_Sand"))
		{
			// 트리거를 풀어줌
			coll.GetComponent<BoxCollider>().isTrigger = false;
		}
	}
}

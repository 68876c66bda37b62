/*
 * While SC is not cooling down, touching a Block_Ice object starts the cooldown, plays a sound and
 * destroys that object.
 */
using UnityEngine;

public class Skill_Ice : MonoBehaviour
{
	public Skill_Cooltime SC;

	public void OnTriggerEnter(Collider coll)
	{
		if (coll.CompareTag("Block_Ice"))
		{
			// if not cool
			if (!SC.Cool)
			{
				SC.OnClicked();
				GetComponent<AudioSource>().Play();
				// 벽을 삭제
				Destroy(coll.gameObject);
			}
		}
	}
}

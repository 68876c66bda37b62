/*
 * Once a second, if the cooldown is over, ChangeSpeed sets PC.move_speed to a random value from
 * 0.025 to 0.125 plus skilladd_move_speed, then restarts the cooldown.
 */
using UnityEngine;

public class Skill_RandomSpeed : MonoBehaviour
{
	public Player_Controller PC;
	Skill_Cooltime SC;

	void Start()
	{
		InvokeRepeating("ChangeSpeed", 1f, 1f);
	}

	void ChangeSpeed()
	{
		if (SC == null)
		{
			SC = GetComponent<Skill_Cooltime>();
		}
		if (!SC.Cool)
		{
			PC.move_speed = Random.Range(0.025f, 0.125f) + PC.skilladd_move_speed;
			SC.OnClicked();
		}
	}
}

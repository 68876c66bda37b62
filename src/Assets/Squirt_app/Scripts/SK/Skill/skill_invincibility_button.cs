/*
 * Each click starts the button's `Skill_Cooltime` and puts a new `Skill_invincibility` object at
 * the player's origin, parented to `PC`, then plays the skill sound.
 */
using UnityEngine;

public class skill_invincibility_button : MonoBehaviour {

		public Player_Controller PC;
		Skill_Cooltime SC;

		public void invincibility ()
		{
				if (SC == null) {
						SC = GetComponent<Skill_Cooltime> ();
				}
				SC.OnClicked ();
				GameObject go = new GameObject ("Skill_invincibility");
				go.transform.parent = PC.transform;
				go.transform.localPosition = Vector3.zero;
				go.AddComponent<Skill_invincibility> ().PC = PC;
				SoundManager.SM.ButtonSkill ();
		}
}

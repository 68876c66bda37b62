/*
 * Drives the character select screen. A trigger collider reads the CharInfo of whichever character
 * collider sits inside it, shows that character's text, rank picture and skill list, and saves its
 * slot. Seleceter restores the saved position at start, and DeleteChar guards deletion with a
 * two-press confirmation.
 */
using UnityEngine;

public class Trigger_CharSelect : MonoBehaviour
{
	private bool trigger=true;
	public CharacterManager CM;
	public Transform Char;
	public UILabel UL;
	public UITexture UT;
	public GameObject ReallyLabel;
	public GameObject DontLabel;
	private bool deletetrue;
	public GameObject SkillInfoArrow;
	public GameObject SkillInfoPan;
	public UILabel SkillInfo;
	public int CurruntSlot=-1;
	public int SelectedKey;
	
	// Use this for initialization
	void Start ()
	{
		Seleceter ();
	}

	void Seleceter ()
	{

		// The saved value is the slot minus one, and slots sit 150 units apart: slot 3 is saved as
		// 2 and restored to Y 300.
		Char.transform.localPosition = new Vector3 (Char.transform.localPosition.x, (AvoEx.EncryptPrefs.GetInt ("CharSelect", 0) * 150), Char.transform.localPosition.z);
	}

	public void InfoPanDimiss ()
	{
		SkillInfoPan.SetActive (false);
		SkillInfoArrow.SetActive (true);
	}

	public void InfoPanActive ()
	{
		SkillInfoPan.SetActive (true);
		SkillInfoArrow.SetActive (false);
	}

	public void InfoArrowDimiss ()
	{
		SkillInfoArrow.SetActive (false);
	}

	public void OnTriggerStay (Collider coll)
	{
		if (coll.CompareTag ("Char")) {
			CharInfo C = coll.GetComponent<CharInfo> ();
			// Work is done only when the key changes, so a character staying inside the trigger is
			// processed once, not on every physics step.
			if (C.uniqekey != SelectedKey) {
				SelectedKey = C.uniqekey;
				
				CurruntSlot = C.slot;
				// An Empty slot clears the selection with none, hides the skill info and shows the
				// s0 texture; nothing is saved for it.
				if (C.charstring.Equals ("Empty")) {
					UL.text = LangManager.LM.getLang ("menu_empty");
					CurruntSlot = C.slot;
					CM.CharSelect ("none");
					InfoPanDimiss ();
					InfoArrowDimiss ();
					UT.mainTexture = Resources.Load ("Material/s0") as Texture;
				} else {

					CM.CharSelect (C.charstring);
					UL.text = (C.info);
					CurruntSlot = C.slot;
					UT.mainTexture = Resources.Load ("Material/s" + C.rank) as Texture;
					AvoEx.EncryptPrefs.SetInt ("CharSelect", CurruntSlot - 1);
					AvoEx.EncryptPrefs.Save ();
					character c = JsonUtility.FromJson<character> (C.charstring);
					// Skills are listed only when skill1 is set, and each missing later skill is
					// replaced by blank lines. The finished text is stored while the panel is left
					// hidden and the arrow shown.
					if (c.skill1 > 0) {
						InfoPanActive ();
						System.Text.StringBuilder sb = new System.Text.StringBuilder ();
						sb.Append (SkillManager.SM.getSkillLang (c.skill1));
						sb.Append ("-");
						sb.Append (SkillManager.SM.getSkillinfo (c.skill1));
						sb.Append ("\n");
						sb.Append ("\n");

						if (c.skill2 > 0) {
							sb.Append (SkillManager.SM.getSkillLang (c.skill2));
							sb.Append ("-");
							sb.Append (SkillManager.SM.getSkillinfo (c.skill2));
							sb.Append ("\n");
							sb.Append ("\n");
							if (c.skill3 > 0) {
								sb.Append (SkillManager.SM.getSkillLang (c.skill3));
								sb.Append ("-");
								sb.Append (SkillManager.SM.getSkillinfo (c.skill3));
							} else {
								sb.Append ("\n");
								sb.Append ("\n");
							}
						} else {
							sb.Append ("\n");
							sb.Append ("\n");
							sb.Append ("\n");
						}
						SkillInfo.text = sb.ToString ();
						InfoPanDimiss ();
					} else {
						InfoPanDimiss ();
						InfoArrowDimiss ();
					}
				}
			}
		}

	}

	public void DeleteChar ()
	{
		// With one character or fewer, deletion is refused. Otherwise the first press shows the
		// prompt for two seconds, and only a second press within that time deletes CurruntSlot.
		if (CM.getcharcount () <= 1) {
			DontLabel.SetActive (true);
			Invoke ("Dontfasle", 2);
		} else if (!deletetrue) {
			ReallyLabel.SetActive (true);
			deletetrue = true;
			Invoke ("Labelfalse", 2);
		} else {
			CM.deletechar (CurruntSlot);
			Labelfalse ();
		}
	}

	void Labelfalse ()
	{
		ReallyLabel.SetActive (false);
		deletetrue = false;
	}

	void Dontfasle ()
	{
		DontLabel.SetActive (false);
	}
}

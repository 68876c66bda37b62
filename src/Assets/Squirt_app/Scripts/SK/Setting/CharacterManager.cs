/*
 * Keeps the saved character list: it loads the list from encrypted prefs as JSON, seeds a default
 * character when no entry is filled, and lays out one instantiated `Slot` per entry under `Char`.
 * A deleted character becomes the string "Empty" rather than being removed, so the slot numbers
 * stay fixed. Every change is saved and then laid out again. `CurrentChar` holds the selected
 * character's JSON, or "none".
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using AvoEx;

public class CharacterManager : MonoBehaviour {

		public static int HEAD_COUNT = 20;
		public static int HAIR_COUNT = 20;
		public static int ACC_COUNT = 20;
		public static int CHEST_COUNT = 20;
		public static int BODY_COUNT = 20;
		public static int ARM_COUNT = 20;
		public static int LEG_COUNT = 20;
		public static int WEAPON_COUNT = 20;
		public static int SHIELD_COUNT = 20;

		public Transform Char;
		public GameObject Slot;
		public string CurrentChar = "none";

		[System.Serializable]
		public class CharList {
				public List<string> chars = new List<string> ();
		}

		CharList list;
		/// <summary>
		/// `key` is never reset, so each layout gives its slots new `uniqekey` values for as long
		/// as this component lives.
		/// </summary>
		int key;

		void Start ()
		{
				list = JsonUtility.FromJson<CharList> (EncryptPrefs.GetString (PrefsManager.PrefsCL, "{}"));
				// This also runs when every entry is "Empty". For example, ["Empty","Empty"]
				// becomes three entries, with the default character in slot 3.
				if (getcharcount () == 0) {
						character c = new character ();
						c.hp = 3;
						c.speed = 1f;
						c.view = 4.5f;
						list.chars.Add (JsonUtility.ToJson (c));
						Save ();
				}
				Layout ();
		}

		void Save ()
		{
				EncryptPrefs.SetString (PrefsManager.PrefsCL, JsonUtility.ToJson (list));
				EncryptPrefs.Save ();
		}

		void Layout ()
		{
				NGUITools.DestroyChildren (Char);
				for (int k = 0; k < list.chars.Count; k++) {
						GameObject go = Instantiate (Slot, Char) as GameObject;
						// Slots stack downward 150 units apart: slot 1 at 0, slot 2 at −150.
						go.transform.localPosition = new Vector3 (0, -150 * k, 0);
						CharInfo C = go.GetComponent<CharInfo> ();
						key++;
						C.uniqekey = key;
						C.slot = k + 1;
						C.charstring = list.chars [k];
						// An "Empty" slot keeps `CharInfo`'s default info and rank and gets no
						// skin.
						if (!C.charstring.Equals ("Empty")) {
								character c = JsonUtility.FromJson<character> (C.charstring);
								C.info = Info (c);
								C.rank = Rank (c);
								go.GetComponent<Skinparts> ().setSkin (C.charstring);
						}
				}
		}

		string Info (character c)
		{
				StringBuilder sb = new StringBuilder ();
				sb.Append (LangManager.LM.getLang ("menu_hp"));
				sb.Append (c.hp);
				if (c.shield > 0) {
						sb.Append (" ");
						sb.Append (LangManager.LM.getLang ("menu_shield"));
				}
				sb.Append ("\n");
				sb.Append (LangManager.LM.getLang ("speed"));
				sb.Append (c.speed);
				if (c.weapon > 0) {
						sb.Append (" ");
						sb.Append (LangManager.LM.getLang ("menu_weapon"));
				}
				sb.Append ("\n");
				sb.Append (LangManager.LM.getLang ("view"));
				sb.Append (c.view);
				sb.Append ("\n");
				sb.Append (LangManager.LM.getLang ("menu_skill"));
				// When skill1 is 0, "none" is shown; skills 2 and 3 are simply left out when 0.
				// Skill names are joined with no separator.
				if (c.skill1 > 0) {
						sb.Append (SkillManager.SM.getSkillLang (c.skill1));
				} else {
						sb.Append (LangManager.LM.getLang ("menu_none"));
				}
				if (c.skill2 > 0) {
						sb.Append (SkillManager.SM.getSkillLang (c.skill2));
				}
				if (c.skill3 > 0) {
						sb.Append (SkillManager.SM.getSkillLang (c.skill3));
				}
				return sb.ToString ();
		}

		/// <summary>
		/// For example, skill1 and skill2 with hp 3, view 4.5 and speed 1 give 1+2+3 = 6. The
		/// default view of 4.5 does not pass 4.6, and the total is capped at 8.
		/// </summary>
		int Rank (character c)
		{
				int i = 0;
				if (c.skill1 > 0) { i++; }
				if (c.skill2 > 0) { i += 2; }
				if (c.skill3 > 0) { i += 3; }
				i += c.hp;
				if (c.weapon > 0) { i++; }
				if (c.shield > 0) { i++; }
				if (c.view > 4.6f) { i++; }
				if (c.speed > 1f) { i++; }
				if (i > 8) { i = 8; }
				return i;
		}

		public void CharSelect (string s)
		{
				CurrentChar = s;
				if (!s.Equals ("none")) {
						SoundManager.SM.PickChar ();
				}
		}

		public int getcharcount ()
		{
				int count = 0;
				foreach (string s in list.chars) {
						if (!s.Equals ("Empty")) {
								count++;
						}
				}
				return count;
		}

		public void deletechar (int slot)
		{
				// `slot` is 1-based, matching `CharInfo.slot`. An out-of-range or already empty
				// slot does nothing.
				if (slot < 1 || slot > list.chars.Count || list.chars [slot - 1].Equals ("Empty")) {
						return;
				}
				character c = JsonUtility.FromJson<character> (list.chars [slot - 1]);
				// A character holding skill id 35 in any of its three skills adds 500 gold on
				// deletion.
				if (c.skill1 == 35 || c.skill2 == 35 || c.skill3 == 35) {
						GameManager.GM.addGold (500);
				}
				// The selection is compared as a whole JSON string, so an identical character in
				// another slot would also match.
				if (CurrentChar.Equals (list.chars [slot - 1])) {
						CurrentChar = "none";
				}
				list.chars [slot - 1] = "Empty";
				Save ();
				Layout ();
		}
}

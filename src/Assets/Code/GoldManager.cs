/*
 * Shows the stored gold on this object's UILabel as "N x ", reading it at Start and taking
 * formatted text later from GameManager.
 */
using UnityEngine;
using System.Linq;
using System.Text;
using AvoEx;

public class GoldManager : MonoBehaviour {

	UILabel UL;

	// Use this for initialization
	void Start () {
		UL = GetComponent<UILabel> ();
		StringBuilder sb = new StringBuilder ();
		// Removes the SecretKey offset the same way getGold does.
		sb.Append (EncryptPrefs.GetInt (PrefsManager.PrefsGold, GameManager.GM.SecretKey) - GameManager.GM.SecretKey);
		sb.Append (" x ");
		UL.text = sb.ToString ();
	}
	public void setGold(string gold) {
		// UL is set only in Start, so calls made before it run are ignored.
		if (UL != null) {
			UL.text = gold;
		}
	}
}

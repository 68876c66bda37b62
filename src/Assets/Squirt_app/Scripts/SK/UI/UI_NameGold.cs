using UnityEngine;

public class UI_NameGold : MonoBehaviour {

		/// <summary>
		/// Shows the saved NickCount times 300, so x300 when none is stored.
		/// </summary>
		void OnEnable () {
				GetComponent<UILabel>().text="x"+AvoEx.EncryptPrefs.GetInt(PrefsManager.PrefsKey+"NickCount",1)*300;
		}
}

/*
 * Shows or hides NamePanel through two public button-callable methods.
 */
using UnityEngine;

public class UI_NameIcon : MonoBehaviour {

		public GameObject NamePanel;

		public void setActive(){
				NamePanel.SetActive(true);
		}

		public void setActivefalse(){
				NamePanel.SetActive(false);
		}
}

/*
 * Switches the visible UI between login, game and menu layouts by toggling four panels. The
 * instance is published as the static VM in Start, and type records the mode as 0, 1 or 2.
 */
using UnityEngine;

public class ViewManager : MonoBehaviour
{
		public static ViewManager VM;
		public UI_AlertText AlertText;
		public UI_AlertText AlertText2;
		public UI_AlertText InfoText;
		public UI_CountText CountText;
		public UILabel GameTimeText;
		public GameObject Menu;
		public GameObject Game;
		public GameObject GamePad;
		public GameObject Info;
		int type;

		// Use this for initialization
		void Start ()
		{
				VM = this;
		}

		public void inLogin ()
		{
				type = 0;
				Menu.SetActive (false);
				GamePad.SetActive (false);
				Game.SetActive (false);
				Info.SetActive (false);
				if(GameManager.GM!=null){
					GameManager.GM.GameStartfalseCall();
				}
		}

		public void inGame ()
		{
				type = 1;
				Menu.SetActive (false);
				GamePad.SetActive (true);
				Game.SetActive (true);
				Info.SetActive (true);
		}

		public void inMenu ()
		{
				type = 2;
				Menu.SetActive (true);
				GamePad.SetActive (false);
				Game.SetActive (false);
				Info.SetActive (true);
				// Integer Random.Range(1, 100) yields 1 to 99, so the chance button appears for 49
				// of 99 rolls, and only when an ad is ready.
				if (Random.Range (1, 100) < 50 && UnityEngine.Advertisements.Advertisement.IsReady ()) {
						GameManager.GM.ChanceButton.SetActive (true);
				} else {
						GameManager.GM.ChanceButton.SetActive (false);
				}
		}

	
	


}

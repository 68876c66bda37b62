/*
 * Options menu handlers that open and close the Pop panel, toggle the chat list with its state
 * kept in PlayerPrefs, and log out.
 */
using UnityEngine;

public class UI_OptionButton : MonoBehaviour {

		public GameObject Pop;
		public ServerManager SM;
	public GameObject ChatList;
	public GameObject OpenButton;

	void Start(){
		// Chat starts open unless ChatOpen was saved as 0; COpen also adds the chatopen line to
		// the list each time it runs.
		if(PlayerPrefs.GetInt("ChatOpen",1)==0){
			CClose();
		}else{
			COpen();
		}
	}
	public void COpen(){
		ChatList.SetActive(true);
		OpenButton.SetActive(false);
		ChatList.GetComponent<UITextList>().Add(LangManager.LM.getLang("chatopen"));
		PlayerPrefs.SetInt("ChatOpen",1);
	}
	public void CClose(){
		ChatList.SetActive(false);
		OpenButton.SetActive(true);
		PlayerPrefs.SetInt("ChatOpen",0);
	}

		public void Open ()
		{
				Pop.SetActive (true);
		}

		public void Close ()
		{
				Pop.SetActive (false);
		}

		public void Logout ()
		{
				// Disconnects the game service and Facebook only if they are connected, then sets
				// LoginType to 0 and loads scene index 0.
				if (UM_GameServiceManager.Instance.IsConnected) {
						UM_GameServiceManager.Instance.Disconnect ();
				}
				if (Facebook.Unity.FB.IsLoggedIn) {
						Facebook.Unity.FB.LogOut ();
				}
				PlayerPrefs.SetInt ("LoginType", 0);
				PlayerPrefs.Save ();
				UnityEngine.SceneManagement.SceneManager.LoadScene (0);
		}
}

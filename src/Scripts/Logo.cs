/*
 * Shows logo1 when the system language is Korean and logo2 otherwise. It disconnects Photon if
 * connected or connecting, then loads build-index scene 1 after one second.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Logo : MonoBehaviour
{

	public Sprite logo1;
	public Sprite logo2;
	void Start()
	{
		if (Application.systemLanguage == SystemLanguage.Korean)
		{
			GetComponent<UnityEngine.UI.Image>().sprite = logo1;
		}
		else
		{
			GetComponent<UnityEngine.UI.Image>().sprite = logo2;
		}
		if (PhotonNetwork.connected || PhotonNetwork.connecting)
		{
			PhotonNetwork.Disconnect();
		}
		Invoke("scene", 1.0f);
	}
	void scene()
	{
		SceneManager.LoadScene(1);
	}
}

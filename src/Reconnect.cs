/*
 * Each frame, it drops any Photon connection or attempt and loads build scene 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reconnect : MonoBehaviour {
	void Start () {
		
	}
	
	void Update () {
        if (PhotonNetwork.connected || PhotonNetwork.connecting)
        {
            PhotonNetwork.Disconnect();
        }
        SceneManager.LoadScene(1);
	}
}

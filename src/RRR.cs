using UnityEngine;
using UnityEngine.SceneManagement;

public class RRR : MonoBehaviour {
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

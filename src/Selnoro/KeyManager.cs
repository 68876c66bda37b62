/*
 * Shows or hides the Key object according to the flag passed to setKeyView.
 */
using UnityEngine;

public class KeyManager : MonoBehaviour {
    public GameObject Key;

    void Start () {
        
	}

    public void setKeyView(bool k) {
        if(k) {
            Key.SetActive(true);
        } else {
            Key.SetActive(false);
        }
    }
}

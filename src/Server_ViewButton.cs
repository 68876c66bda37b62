/*
 * Two button handlers show and hide one assigned panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class Server_ViewButton : MonoBehaviour {

    public GameObject Panel;

	public void Onclick()
    {
        Panel.SetActive(true);
    }
    
    public void Onclickdiss()
    {
        Panel.SetActive(false);
    }
}

/*
 * Keeps this object only on the platform that matches iphoneicon and destroys it on every other
 * platform.
 */
using UnityEngine;

public class IPhonDelete : MonoBehaviour {

	public bool iphoneicon = false;



	// Use this for initialization
	void Start () {
		// On iPhone the objects with iphoneicon false stay; on Android those with iphoneicon true
		// stay; on any other platform the object is removed.
		if(Application.platform == RuntimePlatform.IPhonePlayer) {
			if(iphoneicon) {
				Destroy(gameObject);
			} 
		} else if(Application.platform == RuntimePlatform.Android) {
			if(!iphoneicon) {
				Destroy(gameObject);
			} 
		} else {
			Destroy(gameObject);
		}
	}
}

/*
 * Sets the slider from saved MusicVolume, doubled to undo setMusicVolume's halving.
 */
using UnityEngine;

public class UI_SoundSlider : MonoBehaviour {
	public UISlider US;
	
	void Start () {
		US.value = PlayerPrefs.GetFloat ("MusicVolume", 0.5f) * 2;
	}

		
}

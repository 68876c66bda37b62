/*
 * Plays one-shot interface sounds and stores the music volume. Other scripts reach the instance
 * through the static SM, which is set only once Start has run, and the named wrappers all route
 * through PlayAudio.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

		public static SoundManager SM;
		public AudioClip MusicMenu;
		public AudioClip Music1;
		public AudioClip Music2;
		public AudioClip Music3;
		public AudioClip Music4;
		public AudioClip MusicEnd;
		public AudioClip Level;
		public AudioClip ButtonSound;
		public AudioClip ButtonSound2;
		public AudioClip SkillButton;
		public AudioClip Pick;
		public AudioClip Chat;
		public AudioClip SkillCool;

		// Use this for initialization
		void Start ()
		{
				SM = this;
		}

		public void ButtonAudio ()
		{
				PlayAudio (ButtonSound);
		}

		public void ButtonAudio2 ()
		{
				PlayAudio (ButtonSound2);
		}

		public void ButtonSkill ()
		{
				PlayAudio (SkillButton);
		}

		public void PickChar ()
		{
				PlayAudio (Pick);
		}

		public void Levelup ()
		{
				PlayAudio (Level);
		}
	
		public void setMusicVolume (float f)
		{
				// The slider value is halved before it is stored and applied, so a full slider
				// gives volume 0.5; UI_SoundSlider doubles it back when reading.
				PlayerPrefs.SetFloat ("MusicVolume", f * 0.5f);
				PlayerPrefs.Save ();
				GameManager.GM.AS.volume = f * 0.5f;
		}

		public void PlayAudio (AudioClip ac)
		{
				bool s = false;
				// Reuses the first idle AudioSource on this object; when all are busy, a new
				// source is added and stays for later reuse.
				AudioSource[] a = GetComponents<AudioSource> ();
				for (int i = 0; i<a.Length; i++) {
						if (!a [i].isPlaying) {
								s = true;
								PlaySource (a [i], ac, 1);
								break;
						}
				}
				if (!s) {
						PlaySource (gameObject.AddComponent<AudioSource> (), ac, 1);
				}
		}

		private void PlaySource (AudioSource ads, AudioClip ac, float volume)
		{
				ads.playOnAwake = false;
				ads.clip = ac;
				ads.volume = volume;
				ads.Play ();
		}
}

/*
 * Keeps current and maximum hit points and shows them on ten objects: HP[0..4] are filled markers
 * and HP[5..9] are empty markers. The display holds at most five points.
 */
using UnityEngine;

public class HPManager : MonoBehaviour {

	public GameObject[] HP;
	int hitpoint = 1;
	public int MaxHP = 1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public int getHP() {
		return hitpoint;
	}
	public void setHP(int hp) {
		hitpoint = hp;
		MaxHP = hp;
		// Only the current value is capped at 5; MaxHP keeps the full value.
		if (hitpoint > 5) {
			hitpoint = 5;
		}
		MaxSetting ();
	}

	public void addHP(int hp) {
		hitpoint += hp;
		MaxHP += hp;
		MaxSetting ();
	
	}
	public void healHP(int hp) {
		if (MaxHP > hitpoint) {
			hitpoint += hp;
			MaxSetting ();
		}
	}
	/// <summary>
	/// Slot i is shown filled when i &lt; hitpoint, and shown empty when i &lt; MaxHP but not
	/// filled. Example: MaxHP 3, hitpoint 1 fills slot 0 and shows empty slots 1 and 2.
	/// </summary>
	public void MaxSetting() {
		for (int i=0; i<5; i++) {
			if (i <= hitpoint-1) {
				HP [i].SetActive (true);
			} else {
				HP [i].SetActive (false);
			}
		}
		for (int i=0; i<5; i++) {
			if (MaxHP > i) {
				if (i <= hitpoint - 1) {
					HP [i + 5].SetActive (false);
				} else {
					HP [i + 5].SetActive (true);
				}
			}  else {
				HP [i + 5].SetActive (false);
			}
		}
	}
	/// <summary>
	/// Adds hit (negative for damage), caps the result at 5, redraws, and returns true when hit
	/// points reach 0 or below.
	/// </summary>
	public bool HPHit(int hit) {
		hitpoint += hit;
		if(hitpoint>5) {
			hitpoint = 5;
		}
		for(int i=0;i<5;i++) {
			if(i<=hitpoint-1) {
				HP[i].SetActive(true);
			} else {
				HP[i].SetActive(false);
			}
		}
		for(int i=0; i<5; i++) {
			if(MaxHP > i) {
				if (i <= hitpoint-1) {
					HP [i+5].SetActive (false);
				} else {
					HP [i+5].SetActive (true);
				}
			} else {
				HP [i+5].SetActive (false);
			}
		}
		return hitpoint <= 0 ? true : false;
	}
}

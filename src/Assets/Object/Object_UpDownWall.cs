/*
 * A wall that eases toward 1.5 units above its start for six seconds, then toward 0.5 below it for
 * three seconds at twice the rate. It plays its sound at the start of each phase, regardless of
 * where the player is.
 */
using UnityEngine;
using System.Collections;

public class Object_UpDownWall : MonoBehaviour {
	Vector3[] vv = new Vector3[3];
	int direction=0;
	float time;
	float time2;
	float waittime = 6f;
	bool sound= true;
	// Use this for initialization
	void Start () {
		// Both targets are fixed from the start position, so the motion never drifts between
		// cycles.
		vv [0] = transform.position;
		vv [1] = new Vector3 (vv [0].x, vv [0].y+1.5f, vv [0].z);
		vv [2] = new Vector3 (vv [0].x, vv [0].y-0.5f, vv [0].z);
		StartCoroutine ("Startthread");
	}
	IEnumerator Startthread () {
		while (true) {
			if(direction == 0)
			{
				time+=Time.fixedDeltaTime;
				if(time >= waittime)
				{
					direction = 1;
					time = 0f;
					sound = true;
				}else
				{
					if(sound)
					{
						sound = false;
						GetComponent<AudioSource>().Play();
					}
				}
				transform.position = Vector3.Lerp(transform.position,vv[1],Time.fixedDeltaTime);
			}else
			{
				time+=Time.fixedDeltaTime;
				if(time >= waittime*0.5f)
				{
					direction = 0;
					time = 0f;
					sound = true;
				}else
				{
					if(sound)
					{
						sound = false;
						GetComponent<AudioSource>().Play();
					}
				}
				transform.position = Vector3.Lerp(transform.position,vv[2],Time.fixedDeltaTime*2f);
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

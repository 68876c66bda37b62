/*
 * A box that slides back and forth by one unit, waiting a time set by type in each phase, but only
 * while the local player is within 20 units along z. Outside that range, both time and motion
 * stop. Types up to 2 are turned -90 degrees about y and move along x; higher types move along z.
 * Each phase change plays the attached audio once.
 */
using UnityEngine;
using System.Collections;

public class Object_RollerBox : MonoBehaviour {
	/// <summary>
	/// Holds the start position followed by the offsets +x, -x, +z and -z, each one unit.
	/// </summary>
	Vector3[] vv = new Vector3[5];
	int direction;
	float waittime = 3f;
	public int type;
	bool play;
	float time;
	float ctime;
	// Use this for initialization
	void Start () {
		vv [0] = transform.position;
		vv [1] = new Vector3 (vv [0].x + 1, vv [0].y, vv [0].z);
		vv [2] = new Vector3 (vv [0].x - 1, vv [0].y, vv [0].z);
		vv [3] = new Vector3 (vv [0].x, vv [0].y, vv [0].z + 1f);
		vv [4] = new Vector3 (vv [0].x, vv [0].y, vv [0].z - 1f);
		if(type <= 2)
		{
			transform.rotation = Quaternion.Euler(new Vector3(0f,-90f,0f));
			// For example, type 0 gives 4 s and type 2 gives 8 s; on the other branch, type 3
			// gives 4 s and type 5 gives 8 s.
			waittime = 2+(type+1)*2;
		}else
		{
			waittime = 2+(type-2)*2;
		}
		StartCoroutine ("Startthread");
	}
	bool sound;
	bool rote;
	IEnumerator Startthread()
	{
		while (true) {
			float s = GameManager.GM.PlayerZ - transform.position.z;
			if(s < 20f && s > -20f)
			{
				rote = true;
			}else
			{
				rote = false;
			}
			if(rote)
			{
				if(direction == 0)
				{
					time+=Time.fixedDeltaTime;
					if(time >= waittime)
					{
						direction = 1;
						time = 0f;
						// Because sound is raised at the switch, the clip plays on the first step
						// of the next phase.
						sound = true;
					}else
					{
						if(sound)
						{
							sound = false;
							GetComponent<AudioSource>().Play();
						}
					}
					if(type <= 2)
					{
						// Using fixedDeltaTime as the lerp fraction closes only a small share of
						// the remaining gap each step, so the box eases toward the end point
						// without quite reaching it.
						transform.position = Vector3.Lerp(transform.position,vv[1],Time.fixedDeltaTime);
					}else
					{
						transform.position = Vector3.Lerp(transform.position,vv[3],Time.fixedDeltaTime);
					}
				}else
				{
					time+=Time.fixedDeltaTime;
					if(time >= waittime)
					{
						direction = 0;
						time = 0f;
						sound=true;
					}else
					{
						if(sound)
						{
							sound = false;
							GetComponent<AudioSource>().Play();
						}
					}
					if(type <= 2)
					{
						transform.position = Vector3.Lerp(transform.position,vv[2],Time.fixedDeltaTime);
					}else
					{
						transform.position = Vector3.Lerp(transform.position,vv[4],Time.fixedDeltaTime);
					}
				}
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

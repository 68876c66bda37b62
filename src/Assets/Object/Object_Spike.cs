/*
 * A spike that cycles only while the local player is within 20 units along z. It sinks one unit at
 * 1 unit/s and waits a random 0.2 to 1.25 s. It then plays its sound, rises at 3 units/s to just
 * above its start, waits half that time, and repeats. Its parent's PhotonView is used to broadcast
 * hit alerts. If two spikes overlap within the first three seconds, this spike's parent is
 * removed, over the network when the other spike's parent view is locally owned.
 */
using UnityEngine;
using System.Collections;

public class Object_Spike : MonoBehaviour {
    float oPosY;
    bool down;
    bool wait;
    public BoxCollider BC;
    PhotonView pv;
    bool check;
	bool rote;
	float waittime = 1f;
	float waittime2 = 1f;
    void Start()
    {
        if(transform.parent.GetComponent<PhotonView>()!=null)
        {
            pv = transform.parent.GetComponent<PhotonView>();
        }
        oPosY = transform.position.y;
        StartCoroutine("Startthread");
		// The random pause is drawn once per spike, so each spike keeps its own rhythm.
		waittime2 = Random.Range(0.2f,1.25f);
        Invoke("ch", 3f);
    }
    void ch() {
        check = true;
    }
	IEnumerator Startthread() {
        while(true)
        {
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
				if (!down) {
					if (wait) {
						waittime-=Time.fixedDeltaTime;
						if(waittime <= 0f)
						{
							wait = false;
						}
					} else {
						float yy = transform.position.y - Time.fixedDeltaTime;
						// The descent is clamped to exactly one unit below the start height.
						if (yy < oPosY - 1f) {
							yy = oPosY - 1f;
							down = true;
							wait = true;
							waittime = waittime2;
						}
						transform.position = new Vector3 (transform.position.x, yy, transform.position.z);
					}
				} else {
					if(wait)
					{
						waittime-=Time.fixedDeltaTime;
						if(waittime <= 0f)
						{
							GetComponent<AudioSource>().Play();
							wait = false;
						}
					}else
					{
						float yy = transform.position.y + Time.fixedDeltaTime * 3;
						// The rise is not clamped and stops at the first step at or above 0.05
						// over the start; BC is enabled at that point.
						if (yy >= oPosY+0.05f) {
							down = false;
							wait=true;
							waittime = waittime2*0.5f;
							BC.enabled = true;
						}
						transform.position = new Vector3 (transform.position.x, yy, transform.position.z);
					}
					
				}
			}
	        yield return new WaitForFixedUpdate();
		}
    }
    public void OnTriggerEnter(Collider coll) {
        if (coll.CompareTag("Player")) {
			Player_Controller PC = coll.GetComponent<Player_Controller>();
			if(PC.pv.isMine && !PC.pricklefriend)
			{
				PC.Hit(1);
				if(pv != null && PC.Alive)
				{
					// The RPC goes to every client, but Object_Spike_RPC shows the alert only on
					// the copy that owns the view.
					pv.RPC("HittingPlayer3", PhotonTargets.All,PC.PlayerName);
				}
			}
        } else if (coll.CompareTag("Object_Spike")) {
            // check is one-shot and is also set by ch after three seconds, so only an overlap
            // before then removes a spike.
            if (!check) {
                check = true;
                if (coll.transform.parent.GetComponent<PhotonView>() != null)
                {
                    if (coll.transform.parent.GetComponent<PhotonView>().isMine)
                    {
                        PhotonNetwork.Destroy(transform.parent.gameObject);
                    }
                    else
                    {
                        Destroy(transform.parent.gameObject);
                    }
                }else
                {
                    Destroy(transform.parent.gameObject);
                }
            }
        }
    }
}

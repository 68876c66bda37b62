/*
 * Placed under a player, it sets poison on that player's controller every physics step for five
 * seconds, then clears it and destroys itself; on the owning client it calls Maz once with the
 * assigned view.
 */
using UnityEngine;
using System.Collections;

public class Object_Poison : MonoBehaviour {
	Player_Controller PC;
	public PhotonView pv;
	float time;
	bool t;
	// Use this for initialization
	void Start () {
		StartCoroutine ("exe");
	}
	IEnumerator exe()
	{
		while(true)
		{
			if(PC == null)
			{
				PC = transform.parent.GetComponent<Player_Controller>();
			}
			if(PC.pv.isMine && !t)
			{
				PC.Maz(pv);
				t = true;
			}
			time += Time.fixedDeltaTime;
			if(time < 5f)
			{
				PC.poison = true;
			}else
			{
				PC.poison = false;
				Destroy(gameObject);
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

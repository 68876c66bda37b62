/*
 * Placed under a player, it cancels that player's movement for five seconds by setting
 * add_move_speed to minus move_speed, then resets it to zero and destroys itself; on the owning
 * client it calls Maz once with the assigned view.
 */
using UnityEngine;
using System.Collections;

public class Object_Knot : MonoBehaviour {
	public PhotonView pv;
	Player_Controller PC;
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
				PC.add_move_speed = -(PC.move_speed);
			}else
			{
				PC.add_move_speed = 0f;
				Destroy(gameObject);
			}
			yield return new WaitForFixedUpdate();
		}
	}
}

/*
 * Retries every second until this networked object's first instantiation data is a string ending
 * in "#". It then strips that marker, starts the game, passes the text to MazeManager and parents
 * itself under "GameManager".
 */
using UnityEngine;

public class MazeElement : MonoBehaviour
{

	MazeManager MM;
	PhotonView pv;

	void Start()
	{
		pv = GetComponent<PhotonView>();
		MM = GameManager.GM.MM;


		Mazeget();
	}

	void Mazeget()
	{
		GameManager.GM.addsavegold = 0;
		GameManager.GM.gate = -1;

		if (pv.instantiationData[0] != null)
		{
			string msg = (string)pv.instantiationData[0];
			if (!msg.EndsWith("#"))
			{
				Invoke("Mazeget", 1.0f);
				return;
			}

			msg = msg.Remove(msg.Length - 1);
			GameManager.GM.GameStartCall();
			MM.Recive(msg);
			parent();
			//주인찾아 넣기

		}
		else
		{
			Invoke("Mazeget", 1.0f);
		}
	}

	void parent()
	{
		//주인찾아 넣기
		if (transform.parent == null)
		{
			transform.parent = GameObject.Find("GameManager").transform;

		}
	}
}

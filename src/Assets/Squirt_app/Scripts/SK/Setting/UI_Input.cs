using UnityEngine;

public class UI_Input : MonoBehaviour
{

		// Use this for initialization
		void Start ()
		{
				// Needs a UILabel on the same object. Input is forced to a single line.
				GetComponent<UILabel> ().multiLine = false;
		}
}

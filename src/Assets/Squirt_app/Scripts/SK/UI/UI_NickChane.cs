/*
 * Hides its own GameObject when setDimiss is called.
 */
using UnityEngine;

public class UI_NickChane : MonoBehaviour
{

		public void setDimiss ()
		{
				gameObject.SetActive(false);
		}
}

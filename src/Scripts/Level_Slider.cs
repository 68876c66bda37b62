/*
 * Shows the level number as "Level." plus the number on the label, and sets this object's slider
 * value.
 */
using System.Text;
using UnityEngine;
public class Level_Slider : MonoBehaviour
{

	public UILabel UL;

	public void setLevel(int level, float slider)
	{
		StringBuilder a = new StringBuilder();
		a.Append("Level.");
		a.Append(level);
		UL.text = a.ToString();
		GetComponent<UISlider>().value = (slider);
	}
}

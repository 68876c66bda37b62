/*
 * Sets the label text to lang[LangType], or to lang[0] when LangType is past the array's end.
 */
using UnityEngine;

public class LangLabel : MonoBehaviour {
    public string[] lang;

	void Start () {
        if(LangManager.LangType > lang.Length - 1) {
            GetComponent<UILabel>().text = lang[0];
        } else {
            GetComponent<UILabel>().text = lang[LangManager.LangType];
        }
	}
}

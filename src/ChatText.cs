/*
 * Shows a line on this object's TextMesh and blanks it ViewTime seconds after the latest addText;
 * any pending clear is cancelled first.
 */
using UnityEngine;

public class ChatText : MonoBehaviour
{
    public float ViewTime = 4f;

    public void addText(string s)
    {
        GetComponent<TextMesh>().text = s;
        CancelInvoke("Clear");
        Invoke("Clear", ViewTime);
    }

    void Clear()
    {
        GetComponent<TextMesh>().text = "";
    }
}

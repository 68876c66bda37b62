/*
 * Turns its parent toward the first object tagged Object_Key on every fixed step, and destroys the
 * parent after 4 seconds. The key is looked up again only while the field is null.
 */
using System.Collections;
using UnityEngine;

public class Object_FindKey : MonoBehaviour
{

    float time;

    void Start()
    {
        StartCoroutine("exe");
    }
    IEnumerator exe()
    {
        while (true)
        {
            if (Key == null)
            {
                Key = GameObject.FindGameObjectWithTag("Object_Key");
            }
            transform.parent.LookAt(Key.transform.position);
            time += Time.fixedDeltaTime;
            if (time > 4f)
            {
                Destroy(transform.parent.gameObject);
            }
            yield return new WaitForFixedUpdate();
        }
    }

    public GameObject Key;
}

/*
 * Fades a networked sprite in, holds it, then fades it out. A coroutine adds the fixed step to a
 * timer on each physics tick and picks the phase from the elapsed time.
 */
using System.Collections;
using UnityEngine;

public class Object_Cloud : MonoBehaviour
{
    public SpriteRenderer SR;
    private float time = 0;
    private Color c1 = new Color(1, 1, 1, 0);
    private Color c2 = new Color(1, 1, 1, 1);

    bool s = true;

    void Start()
    {
        StartCoroutine("exe");
    }

    IEnumerator exe()
    {
        while (s)
        {
            time += Time.fixedDeltaTime;
            // For the first 5 seconds the color moves part of the way toward opaque on each step.
            // Using fixedDeltaTime as the Lerp factor makes the fade ease in instead of reaching
            // full alpha at a set moment.
            if (time < 5f)
            {
                SR.color = Color.Lerp(SR.color, c2, Time.fixedDeltaTime);
            }
            if (time >= 13f)
            {
                SR.color = Color.Lerp(SR.color, c1, Time.fixedDeltaTime);
            }
            // From 16 seconds on, the owning client removes the object over the network. Other
            // clients end the loop and snap the sprite to transparent, which leaves the removal to
            // the owner.
            if (time >= 16f)
            {
                if (GetComponent<PhotonView>().isMine)
                {
                    PhotonNetwork.Destroy(gameObject);
                }
                else
                {
                    s = false;
                    SR.color = c1;
                }
            }
            yield return new WaitForFixedUpdate();
        }
    }
}

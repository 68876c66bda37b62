/*
 * After each frame's updates, puts the camera at the target's position plus offset times (vogan +
 * vogan2), looking at the target.
 */
using UnityEngine;

public class Follow_Camera : MonoBehaviour
{
    public Transform Target;
    public float vogan = 4.5f;
    public float vogan2;
    Vector3 offset = new Vector3(0f, 1f, -0.6f);

    void LateUpdate()
    {
        if (Target != null)
        {
            // With vogan = 4.5 and vogan2 = 0, the camera sits 4.5 above and 2.7 behind the
            // target.
            transform.position = Target.position + offset * (vogan + vogan2);
            transform.LookAt(Target.position);
        }
    }
}

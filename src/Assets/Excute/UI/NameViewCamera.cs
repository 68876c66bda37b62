/*
 * Sets its object's rotation every frame to a fixed -35 pitch and 180 yaw.
 */
using UnityEngine;

public class NameViewCamera : MonoBehaviour
{
    Quaternion r = Quaternion.Euler(new Vector3(-35, 180, 0));
    void Start()
    {

    }

    void Update()
    {
        transform.rotation = r;
    }
}

/*
 * Turns the object toward target after each frame's updates.
 */
using UnityEngine;

public class CameraLookAt : MonoBehaviour
{
    public Transform target;

    void LateUpdate()
    {
        transform.LookAt(target);
    }
}

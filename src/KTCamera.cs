using UnityEngine;

/// <summary>
/// The gameplay camera: follows its target at offset.
/// </summary>
public class KTCamera : MonoBehaviour
{
    public Transform target;
    public Vector3 offset = new Vector3(0, 3, -6);

    void LateUpdate()
    {
        ResetCamera();
    }

    public void ResetCamera()
    {
        transform.position = target.position + offset;
    }
}

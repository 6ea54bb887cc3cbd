/*
 * Saves that the cub was born and shows the cub object.
 */
using UnityEngine;

public class FamilyController : MonoBehaviour
{
    public GameObject cub;

    public void CubBorned()
    {
        Controller.SetCubBorned();
        cub.SetActive(true);
    }
}

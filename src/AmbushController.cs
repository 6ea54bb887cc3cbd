using UnityEngine;

/// <summary>
/// Shows the ambush's enemies ambushDelay seconds after it is scheduled.
/// </summary>
public class AmbushController : MonoBehaviour
{
    public GameObject[] enemies;
    public float ambushDelay = 5f;

    public void ScheduleAmbush()
    {
        Invoke("StartAmbush", ambushDelay);
    }

    void StartAmbush()
    {
        for (int i = 0; i < enemies.Length; i++)
        {
            enemies[i].SetActive(true);
        }
    }
}

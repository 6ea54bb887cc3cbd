/*
 * Each RespawnPlayer call moves the player to the current point's pose, then advances the index.
 * The first call uses points[0].
 */
using UnityEngine;

public class SpawnPoints : MonoBehaviour
{

    public Transform[] points;
    public GameObject player;
    
    private int spawnPointIndex;

    public void RespawnPlayer()
    {
		player.transform.position = points[spawnPointIndex].position;
		player.transform.rotation = points[spawnPointIndex].rotation;
		spawnPointIndex++;
		// With three points, calls use 0, 1, 2, 0.
		spawnPointIndex = spawnPointIndex >= points.Length ? 0 : spawnPointIndex;

    }
}

/*
 * Spins the object about its local up axis at speed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour
{
	
	public int speed = 35;
	
	void Update () {
		
		transform.Rotate (Vector3.up * Time.deltaTime * speed);
	
	}
}

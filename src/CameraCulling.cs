/*
 * Sets per-layer culling distances on the camera for layers 20 to 23. This runs in Start and, with
 * updateEachFrame set, again every frame so changed values apply.
 */
using UnityEngine;

public class CameraCulling : MonoBehaviour {
	
	public bool updateEachFrame;
	
	// Culling distances per layer group
	public float closeDistance = 10f;
	public float middleDistance = 20f;
	public float farDistance = 30f;
	public float backgroundDistance = 40f;
	
	void Start () {
		UpdateCulling ();
	}
	
	void Update () {
		if (updateEachFrame) {
			UpdateCulling ();
		}
	}
	
	void UpdateCulling () {
		// Unity expects one entry per layer, hence 32; entries left at 0 make those layers use the
		// far clip plane.
		var distances = new float[32];
		distances[20] = closeDistance;
		distances[21] = middleDistance;
		distances[22] = farDistance;
		distances[23] = backgroundDistance;
		GetComponent<Camera>().layerCullDistances = distances;
	}
}

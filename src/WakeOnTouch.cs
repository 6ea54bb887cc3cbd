/*
 * Keeps rigidbodies asleep until a hit from a "Player"-tagged object, which also pushes them, or a
 * hit at minForce relative speed or more. Waking enables gravity for the body and, with
 * activateChildren, for every rigidbody below it. It also sets activated so later hits are
 * ignored. With resetPlacement, a coroutine later restores the pose recorded in OnEnable and
 * re-arms the object.
 */
using UnityEngine;
using System.Collections;

public class WakeOnTouch : MonoBehaviour {

    public bool activateChildren = true;
    public float minForce = 5;

	public float playerPushPower = 10;
	public float playerTorquePower = 10;
    public bool resetPlacement;
    /// <summary>
    /// Static, so every instance shares these timings and limits.
    /// </summary>
    static float resetUpdateStart = 15;
    static float resetUpdateInterval = 1;
    static float resetHeading = -1;
    /// <summary>
    /// Squared so it compares directly with sqrMagnitude; 900 means 30 units.
    /// </summary>
    static float resetDistanceSq = 30*30;

    bool activated = false;
    Vector3 originalPosition;
    Quaternion originalRotation;
    
    void OnEnable()
    {
        activated = false;
        if (activateChildren) {
            // GetComponentsInChildren also returns this object's own Rigidbody.
            foreach (Rigidbody child in GetComponentsInChildren<Rigidbody>()) {
                child.Sleep();
            }
        } else {
            Rigidbody rb = GetComponent<Rigidbody>();
            rb.Sleep();
        }
        originalPosition = transform.position;
        originalRotation = transform.rotation;
    }
    
    public void Wake(Vector3 from)
    {
		Wake(from,false);
	}

	public void Wake(Vector3 from, bool addForce)
    {
        // check for rigidbody
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null) {
            rb.isKinematic = false;
            rb.useGravity = true;
            if (addForce) {
				// With the source 2 units along +x, the push direction is (-2, 1, 0) normalized,
				// about (-0.89, 0.45, 0).
				rb.AddForce((transform.position-from+Vector3.up).normalized*playerPushPower, ForceMode.Impulse);
				rb.AddTorque(Vector3.left*playerTorquePower, ForceMode.Impulse);
            }
        }
        
        // activate children if required
        if (activateChildren) {
            foreach (Rigidbody child in GetComponentsInChildren<Rigidbody>()) {
                child.isKinematic = false;
                child.useGravity = true;
            }
        }
        
        // make this class not work any more from this point
        activated = true;
        
        if (resetPlacement)
        {
            StartCoroutine(ResetIfAllowed());
        }
        
    }
    
    void OnCollisionEnter(Collision collision) { 
        if (!enabled || activated)
            return;
            
        bool pushUp = collision.gameObject.CompareTag("Player");
        if (pushUp || collision.relativeVelocity.magnitude>= minForce) {
			Wake(collision.transform.position,pushUp);
        }
    }

    IEnumerator ResetIfAllowed()
    {
        // The first check comes resetUpdateStart seconds after waking, then one every
        // resetUpdateInterval seconds.
        yield return new WaitForSeconds(resetUpdateStart);
        
        while (true) {
            var camera = Camera.main;
            // Without a main camera the loop ends and no reset happens.
            if (camera == null)
                break;
            var cameraForward = transform.position-camera.transform.position;
            var distanceSq = cameraForward.sqrMagnitude;
            if (distanceSq >= resetDistanceSq){
                DoResetPlacement();
                break;
            }
            // At -1 this triggers only when the object lies exactly opposite the camera's facing,
            // so distance normally decides.
            if (resetHeading >= -1) {
                var heading = Vector3.Dot(cameraForward.normalized, camera.transform.forward);
                if (heading <= resetHeading){
                    DoResetPlacement();
                    break;
                }
            }
            
            yield return new WaitForSeconds(resetUpdateInterval);
        }
    }

    void DoResetPlacement()
    {
        transform.position = originalPosition;
        transform.rotation = originalRotation;
		Rigidbody rb = GetComponent<Rigidbody>();
		// Wake allows a root without a body of its own; then only its pose is restored.
		if (rb == null) {
			activated = false;
			return;
		}
		rb.isKinematic = false;
		rb.useGravity = false;
        // Clearing activated lets the next qualifying hit wake the object again; child bodies are
        // not moved back.
        activated = false;

        rb.Sleep();
    }
}

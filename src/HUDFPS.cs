using UnityEngine;

public class HUDFPS : MonoBehaviour {
    public float updateInterval = 0.5f;
    float accum;
    int frames;
    float timeleft;

	void Start() {
		// The first readout period counts down from the full updateInterval, 0.5 s by default.
		timeleft = updateInterval;
	}
}

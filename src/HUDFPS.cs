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

	void Update() {
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		++frames;

		// At the end of each period the average frame rate is logged and a new period starts.
		if (timeleft <= 0.0f) {
			DebugHUD.Log("FPS", (accum / frames).ToString("F1"));
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}

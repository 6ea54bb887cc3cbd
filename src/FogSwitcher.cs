/*
 * The button toggles global scene fog. Start applies the serialized fog value at once, so the fog
 * state and its ON/OFF label agree before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class FogSwitcher : MonoBehaviour {

    public bool fog;

    Text buttonLabel;

    void Start () {
        var button = GetComponent<Button>();
        buttonLabel = button.GetComponentInChildren<Text>();

        button.onClick.AddListener(() =>
        {
            fog = !fog;
            UpdateState();
        });
        
        UpdateState();
	}

    void UpdateState()
    {
        RenderSettings.fog = fog;
        buttonLabel.text = "Fog: " + (fog ? "ON" : "OFF");
    }
}

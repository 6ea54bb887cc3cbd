/*
 * The button cycles sky.Cycle.Hour through times and shows the label at the same index. Start
 * applies startingTime before any click.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeSwitcherButton : MonoBehaviour {

    public TOD_Sky sky;
    
    public float[] times = new float[]{0,8,12,20};
    /// <summary>
    /// Read with the same index as times, so it needs at least as many entries.
    /// </summary>
    public string[] labels = new string[]{"night","dawn","day","dusk"};
    public int startingTime = 1;

    int currentTime;

    Text buttonLabel;

	void Start () {
        var button = GetComponent<Button>();
        buttonLabel = button.GetComponentInChildren<Text>();
        currentTime = startingTime;

        button.onClick.AddListener(() =>
        {
            // With four entries and startingTime 1, clicks go 2, 3, then wrap to 0.
            currentTime = ++currentTime >= times.Length ? 0 : currentTime;
            UpdateState();
        });

        UpdateState();
	}

    void UpdateState()
    {
        sky.Cycle.Hour = times[currentTime];
        buttonLabel.text = labels[currentTime];
    }
}

// Stand-in for the analytics service: an event is logged to the console and sent nowhere.
using UnityEngine;

public class KTFlurry
{
    public static readonly KTFlurry Instance = new KTFlurry();

    public void LogEvent(string eventName)
    {
        Debug.Log("Analytics event: " + eventName);
    }
}

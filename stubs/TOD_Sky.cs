// Stand-in for the time-of-day sky asset: it holds just the hour that the sky shows.
using UnityEngine;

public class TOD_Sky : MonoBehaviour
{
    public TOD_CycleParameters Cycle = new TOD_CycleParameters();
}

public class TOD_CycleParameters
{
    public float Hour;
}

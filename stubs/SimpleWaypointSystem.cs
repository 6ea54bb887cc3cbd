// Stand-in for the waypoint asset: splineMove moves its object through its path's waypoints at speed.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public float speed = 5;

        int next = -1;

        public void StartMove()
        {
            transform.position = pathContainer.waypoints[0].position;
            next = 1;
        }

        public void Stop()
        {
            next = -1;
        }

        void Update()
        {
            if (next < 0 || next >= pathContainer.waypoints.Length)
            {
                return;
            }

            Vector3 toNext = pathContainer.waypoints[next].position - transform.position;
            float step = speed * Time.deltaTime;

            if (toNext.magnitude <= step)
            {
                transform.position = pathContainer.waypoints[next++].position;
            }
            else
            {
                transform.position = transform.position + toNext.normalized * step;
            }
        }
    }
}

// Stand-in for the waypoint mover (SWS's PathManager and splineMove) and DOTween's AxisConstraint: a
// small working replacement that moves an object from waypoint to waypoint in straight lines.
using UnityEngine;

namespace DG.Tweening
{
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8 }
}

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public enum LoopType { none, pingPong }

        public PathManager pathContainer;
        public int startPoint;
        public LoopType loopType;
        public DG.Tweening.AxisConstraint lockRotation;
        public float speed = 5;
        // Set true to turn round; the mover clears it.
        public bool reverse;
        bool starting, moving;
        int target, step = 1;
        float haltedUntil;

        void Start()
        {
            if (pathContainer) SetPath(pathContainer);
        }

        // Starts on the next frame, from waypoint startPoint, so that settings made right after apply.
        public void SetPath(PathManager path)
        {
            pathContainer = path;
            starting = true;
        }

        public void ChangeSpeed(float value) => speed = value;

        // Halts for the given seconds; 0 halts until Resume.
        public void Pause(float seconds)
        {
            haltedUntil = seconds > 0 ? Time.time + seconds : float.PositiveInfinity;
        }

        public void Resume() => haltedUntil = 0;

        public void Stop() => moving = starting = false;

        void Update()
        {
            if (starting)
            {
                starting = false;
                moving = true;
                target = startPoint;
                transform.position = pathContainer.waypoints[target].position;
                Next();
            }
            if (reverse && moving)
            {
                reverse = false;
                step = -step;
                target += step;
            }
            if (!moving || Time.time < haltedUntil) return;
            Vector3 way = pathContainer.waypoints[target].position - transform.position;
            float distance = way.magnitude, length = speed * Time.deltaTime;
            if (distance > length)
            {
                transform.position += way * (length / distance);
                return;
            }
            transform.position = pathContainer.waypoints[target].position;
            Next();
        }

        void Next()
        {
            if (target + step < 0 || target + step >= pathContainer.waypoints.Length)
            {
                if (loopType != LoopType.pingPong)
                {
                    moving = false;
                    return;
                }
                step = -step;
            }
            target += step;
        }
    }
}

// Stand-in for Simple Waypoint System's splineMove: moves along the path's points at speed (straight lines), firing each waypoint's event.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    /// <summary>
    /// Moves in straight lines between points at a fixed speed, unlike SWS's splineMove, which
    /// tweens along a curved path; LoopType here offers only none and loop.
    /// </summary>
    public class splineMove : MonoBehaviour
    {
        public enum LoopType
        {
            none,
            loop
        }

        public PathManager pathContainer;
        public float speed = 5f;
        public LoopType loopType = LoopType.none;
        public List<UnityEvent> events = new List<UnityEvent>();
        public int currentPoint;

        Vector3[] points;
        bool moving;
        bool paused;

        public void StartMove()
        {
            points = pathContainer.GetPathPoints();
            currentPoint = 0;
            transform.position = points[0];
            moving = true;
            paused = false;
            Reached();
        }

        void Update()
        {
            if (!moving || paused)
            {
                return;
            }
            Vector3 next = points[currentPoint + 1];
            transform.position = Vector3.MoveTowards(transform.position, next, speed * Time.deltaTime);
            if (transform.position == next)
            {
                currentPoint++;
                Reached();
            }
        }

        void Reached()
        {
            if (currentPoint < events.Count)
            {
                events[currentPoint].Invoke();
            }
            if (currentPoint < points.Length - 1)
            {
                return;
            }
            if (loopType == LoopType.loop)
            {
                StartMove();
            }
            else
            {
                moving = false;
            }
        }

        public void Stop()
        {
            moving = false;
        }

        public void Pause()
        {
            paused = true;
        }

        public void Resume()
        {
            paused = false;
        }

        public void ResetToStart()
        {
            Stop();
            currentPoint = 0;
            transform.position = pathContainer.GetPathPoints()[0];
        }

        public void ChangeSpeed(float value)
        {
            speed = value;
        }

        public void SetPath(PathManager newPath)
        {
            Stop();
            pathContainer = newPath;
            StartMove();
        }
    }
}

// Stand-in for Simple Waypoint System's PathManager and BezierPathManager: the waypoint transforms of a path.
// Global namespace: the SWS tasks sit in namespace NodeCanvas.Tasks.SWS, where `using SWS;` names that namespace itself.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PathManager : MonoBehaviour
{
    public Transform[] waypoints = new Transform[0];

    public virtual Vector3[] GetPathPoints()
    {
        return waypoints.Select(w => w.position).ToArray();
    }
}

[Serializable]
public class BezierPoint
{
    public Transform wp;
}

public class BezierPathManager : PathManager
{
    public List<BezierPoint> bPoints = new List<BezierPoint>();

    public override Vector3[] GetPathPoints()
    {
        return bPoints.Select(p => p.wp.position).ToArray();
    }
}

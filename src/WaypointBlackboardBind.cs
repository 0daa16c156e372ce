using NodeCanvas.Framework;
using SWS;
using UnityEngine;
using Debug = UnityEngine.Debug;

[RequireComponent(typeof(splineMove))]
[RequireComponent(typeof(NodeCanvas.Framework.Blackboard))]
public class WaypointBlackboardBind : MonoBehaviour
{
    private Blackboard blackboard;
    // Use this for initialization
    void Start ()
    {



    }

    // Update is called once per frame
    void Update ()
    {
	    
	}

    /// <summary>
    /// Run from the inspector; each call adds another listener to every spline event, so repeat
    /// calls fire duplicate callbacks.
    /// </summary>
    [EasyEditor.Inspector]
    public void BindBlackboard()
    {
        Debug.Log("BindBlackBoard");
        splineMove spline = GetComponent<splineMove>();

        for (int i = 0; i < spline.events.Count; i++)
        {
            Debug.Log(i);
            int waypoint = i;
            spline.events[i].AddListener(() =>
            {
                OnWaypointChanged(waypoint);
            });
        }
    }

    public void OnWaypointChanged(int i)
    {
            Debug.Log("on waypoint changed : " + i);
        if (blackboard == null)
        {
            blackboard = GetComponent<Blackboard>();
        }
        // The blackboard is fetched on the first waypoint event; each event writes its waypoint's
        // index to Waypoint.
        blackboard.SetValue("Waypoint",i);
    }
}

// Stand-in for Mad Level Manager's MadDragStopDraggable: the map's drag area; dragging is allowed while it is enabled.
using UnityEngine;

namespace MadLevelManager
{
    public class MadDragStopDraggable : MonoBehaviour
    {
    }
}

// Stand-in for Mad Level Manager's MadPanel: the map's root panel; ignoreInput turns its input off.
using UnityEngine;

namespace MadLevelManager
{
    public class MadPanel : MonoBehaviour
    {
        public bool ignoreInput;

        public static MadPanel UniqueOrNull()
        {
            MadPanel[] panels = FindObjectsOfType<MadPanel>();
            return panels.Length == 1 ? panels[0] : null;
        }
    }
}

// Stand-in for Mad Level Manager's MadLevelIcon: a map icon bound to the level named like its GameObject.
using UnityEngine;

namespace MadLevelManager
{
    public class MadLevelIcon : MonoBehaviour
    {
        public MadLevelConfiguration.Level level
        {
            get { return MadLevel.activeConfiguration.FindLevelByName(name); }
        }
    }
}

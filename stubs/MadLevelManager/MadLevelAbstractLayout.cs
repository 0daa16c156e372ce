// Stand-in for Mad Level Manager's level-select layout: unlocks the level after each completed one and
// reports icon activation to its message receiver. Concrete here so a scene can hold it.
using UnityEngine;

namespace MadLevelManager
{
    public class MadLevelAbstractLayout : MonoBehaviour
    {
        public GameObject onIconActivateMessageReceiver;
        public string onIconActivateMessageMethodName = "OnIconActivate";

        void Start()
        {
            var levels = MadLevel.activeConfiguration.levels.FindAll(l => l.type == MadLevel.Type.Level);
            for (int i = 1; i < levels.Count; i++)
            {
                if (MadLevelProfile.IsCompleted(levels[i - 1].name))
                {
                    MadLevelProfile.SetLocked(levels[i].name, false);
                }
            }
        }

        public void Activate(MadLevelIcon icon)
        {
            if (onIconActivateMessageReceiver != null)
            {
                onIconActivateMessageReceiver.SendMessage(onIconActivateMessageMethodName, icon);
            }
        }
    }
}

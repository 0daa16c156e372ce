// Stand-in for Mad Level Manager's MadLevelConfiguration: the level list asset, loaded from Resources/MadLevelConfiguration.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MadLevelManager
{
    public class MadLevelConfiguration : ScriptableObject
    {
        public List<Level> levels;
        public List<Group> groups;

        public static MadLevelConfiguration GetActive()
        {
            return Resources.Load<MadLevelConfiguration>("MadLevelConfiguration");
        }

        public Level GetLevel(int index)
        {
            return levels[index];
        }

        public Level FindLevelByName(string levelName)
        {
            return levels.Find(l => l.name == levelName);
        }

        [Serializable]
        public class Level
        {
            public string name;
            public string sceneName;
            public MadLevel.Type type;
            public string arguments;
            public int groupId;
            public bool lockedByDefault;
        }

        [Serializable]
        public class Group
        {
            public int id;

            public List<Level> GetLevels()
            {
                return MadLevel.activeConfiguration.levels.FindAll(l => l.groupId == id);
            }
        }
    }
}

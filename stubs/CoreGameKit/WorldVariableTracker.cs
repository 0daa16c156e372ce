// Stand-in for Core GameKit's world variables: WorldVariableTracker declares the WorldVariable children under it
// as InGameWorldVariables (integer values), which fire their change custom events through LevelSettings.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.CoreGameKit
{
    public class WorldVariableTracker : MonoBehaviour
    {
        private static readonly Dictionary<string, InGameWorldVariable> variables = new Dictionary<string, InGameWorldVariable>();

        static WorldVariableTracker()
        {
            Host.Resetting += () =>
            {
                variables.Clear();
                IsInitializing = false;
            };
        }

        // True from a tracker's Awake (variables declared) until its Start.
        public static bool IsInitializing { get; private set; }

        public static InGameWorldVariable GetWorldVariable(string variableName)
        {
            InGameWorldVariable variable;
            variables.TryGetValue(variableName, out variable);
            return variable;
        }

        private void Awake()
        {
            IsInitializing = true;
            foreach (var worldVariable in GetComponentsInChildren<WorldVariable>(true))
            {
                variables[worldVariable.name] = new InGameWorldVariable(worldVariable);
            }
        }

        private void Start()
        {
            IsInitializing = false;
        }
    }

    // One declared variable; its name is its GameObject's name.
    public class WorldVariable : MonoBehaviour
    {
        public int startingValue;
        public bool allowNegative = true;
        public bool hasMaxValue;
        public int intMaxValue;
        public List<string> changeCustomEventsToFire = new List<string>();
    }

    public class InGameWorldVariable
    {
        private readonly WorldVariable source;
        private int value;

        public InGameWorldVariable(WorldVariable source)
        {
            this.source = source;
            value = source.startingValue;
        }

        public int CurrentIntValue
        {
            get { return value; }
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                foreach (string customEvent in source.changeCustomEventsToFire)
                {
                    LevelSettings.FireCustomEvent(customEvent, source.transform.position);
                }
            }
        }

        public void SetIntValueIfAllowed(int newValue)
        {
            if (!source.allowNegative && newValue < 0)
            {
                newValue = 0;
            }
            if (source.hasMaxValue && newValue > source.intMaxValue)
            {
                newValue = source.intMaxValue;
            }
            CurrentIntValue = newValue;
        }
    }
}

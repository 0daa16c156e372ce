// Stand-in for NodeCanvas's Blackboard: named variables kept on a GameObject (a missing one reads as the default).
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework
{
    public interface IBlackboard
    {
        T GetValue<T>(string varName);
        void SetValue(string varName, object value);
    }

    public class Blackboard : MonoBehaviour, IBlackboard
    {
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public T GetValue<T>(string varName)
        {
            return variables.TryGetValue(varName, out object value) ? (T)value : default;
        }

        public void SetValue(string varName, object value)
        {
            variables[varName] = value;
        }
    }
}

// Stand-in for Unity's Animator and ParticleSystem: no animation runs; the Animator keeps its parameters so they
// can be read back, and a ParticleSystem is alive for its duration after it was made (always, when it loops).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public float speed = 1f;

        public void Rebind()
        {
            parameters.Clear();
        }

        /// <summary>
        /// Stays set until Rebind or another Set call; Unity clears a trigger when a transition
        /// consumes it.
        /// </summary>
        public void SetTrigger(string name)
        {
            parameters[name] = true;
        }

        public void SetInteger(string name, int value)
        {
            parameters[name] = value;
        }

        public void SetFloat(string name, float value)
        {
            parameters[name] = value;
        }

        public bool GetBool(string name)
        {
            return parameters.GetValueOrDefault(name) is bool value && value;
        }

        public int GetInteger(string name)
        {
            return parameters.GetValueOrDefault(name) is int value ? value : 0;
        }

        public float GetFloat(string name)
        {
            return parameters.GetValueOrDefault(name) is float value ? value : 0f;
        }

        /// <summary>
        /// Does nothing here; Unity's Play moves the given layer into the named state.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public void Stop()
        {
        }
    }

    public class ParticleSystem : Component
    {
        public float duration = 5f;
        public bool loop = true;
        [System.NonSerialized] readonly float startTime = Time.time;

        public bool IsAlive(bool withChildren)
        {
            if (loop || Time.time - startTime < duration)
            {
                return true;
            }
            if (withChildren)
            {
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                {
                    if (child != this && child.IsAlive(false))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
    }
}

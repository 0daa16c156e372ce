/*
 * Gives each MonoBehaviour type T one scene-wide instance: the getter finds it lazily with
 * FindObjectOfType and logs an error if none exists, while Awake claims the slot or logs a
 * duplicate.
 */
using UnityEngine;

public class ElnovexSingleton<T> : MonoBehaviour where T: MonoBehaviour {
    private static T _instance;

    public static T instance {
        get {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    Debug.LogError("No active " + typeof(T).Name + " object found in this scene!");
                }
            }

            return _instance;
        }
    }

    protected virtual void Awake () {
        if (_instance != null && _instance != this as T)
        {
            Debug.LogError("Multiple " + typeof(T).Name + " objects found in this scene!");
        }
        else
        {
            _instance = this as T;
        }
    }
}

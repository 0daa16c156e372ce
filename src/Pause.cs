/*
 * Pauses and resumes the game by setting the global time scale to 0 or 1; Instance finds the
 * scene's Pause on first use and caches it.
 */
using UnityEngine;
using EasyEditor;

public class Pause : MonoBehaviour {
    public static Pause instance;

    public Pause()
    {
    }

    public static Pause Instance
    {
        get
        {
            if( instance == null )
            {
                instance = FindObjectOfType<Pause>();
            }

            return instance;
        }
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    [Inspector]
    public void PauseRun()
    {
        Time.timeScale = 0;
    }

    [Inspector]
    public void Resume()
    {
        Time.timeScale = 1;
    }
}

/*
 * Loads the Level Select level through MadLevel one second after Start, timed by Invoke in scaled
 * time.
 */
using UnityEngine;
using MadLevelManager;

public class MapLoader : MonoBehaviour {
    public MapLoader()
    {
    }

    private void Start()
    {
        this.Invoke("LoadMap", 1);
    }

    private void Update()
    {
    }

    public void LoadMap()
    {
        MadLevel.LoadLevelByName("Level Select");
    }
}

/*
 * Spawns and despawns the player through a PlayerSpawnerExtended and fires configured custom
 * events after each. Spawning gives the new player's Killable the health read from a world
 * variable. That value is cached after its first read.
 */
using UnityEngine;
using MadLevelManager;
using DarkTonic.CoreGameKit;
using EasyEditor;

public class PlayerSpawnerAdapter : MonoBehaviour
{
    [SerializeField]
    PlayerSpawnerExtended spawner;
    [SerializeField]
    string eventOnSpawn;
    [SerializeField]
    string eventOnDespawn;

    [SerializeField]
    string startingHealthVariable;
    [SerializeField]
    string bonusHealthVariable;

    [SerializeField]
    bool spawnOnStart;

    static PlayerSpawnerAdapter instance;
    /// <summary>
    /// -1 marks health as not yet read; the first Health access replaces it with the world
    /// variable's value, and later accesses reuse it.
    /// </summary>
    int health = -1;

    public int Health
    {
        get
        {
            if( health == -1 )
            {
                var health_wv = WorldVariableTracker.GetWorldVariable( startingHealthVariable );
                health = health_wv.CurrentIntValue;
            }
            return health;
        }
    }

    public static PlayerSpawnerAdapter Instance
    {
        get
        {
            if(instance == null)
            {
                instance = FindObjectOfType<PlayerSpawnerAdapter>();
            }

            return instance;
        }
    }

    private void Start()
    {
        if( spawnOnStart )
        {
            Spawn();
        }
    }

    private void Update()
    {
    }

    [Inspector]
    public void Spawn()
    {
        var player = spawner.SpawnPlayer();

        var health_wv = WorldVariableTracker.GetWorldVariable(startingHealthVariable);
        // Writes the cached value back, so the variable keeps the health from the first read even
        // if it changed since.
        health_wv.CurrentIntValue = Health;
        player.GetComponent<Killable>().CurrentHitPoints = Health;

        // An event fires only when its name is not the empty string.
        if( eventOnSpawn != string.Empty)
        {
            LevelSettings.FireCustomEvent(eventOnSpawn, transform.position);
        }
    }
    [Inspector]
    public void Despawn()
    {
        spawner.DespawnPlayer();

        if (eventOnDespawn != string.Empty)
        {
            LevelSettings.FireCustomEvent(eventOnDespawn, transform.position);
        }
    }
}

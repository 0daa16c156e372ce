/*
 * Spawns and despawns one boss through a PlayerSpawnerExtended and seeds its hit points from a
 * world variable. Instance finds the component in the scene on first use and caches it. Spawn
 * writes Health into both the shared world variable and the new character's Killable, then fires
 * the configured spawn event so listeners can react to the fresh spawn.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;

public class BossSpawnerAdapter : MonoBehaviour {
    [SerializeField]
    private PlayerSpawnerExtended spawner;

    [SerializeField]
    private string eventOnSpawn;
    [SerializeField]
    private string eventOnDespawn;

    [SerializeField]
    private string startingHealthVariable;
    [SerializeField]
    private string bonusHealthVariable;

    private static BossSpawnerAdapter instance;

    // Local
    private int health = -1;

    public int Health
    {
        get
        {
            // -1 marks "not read yet". The first get copies the variable's current value, and
            // later gets return that cached number even if the variable has changed since.
            if(health == -1)
            {
                InGameWorldVariable healthVariable = WorldVariableTracker.GetWorldVariable(startingHealthVariable);
                health = healthVariable.CurrentIntValue;
            }
            return health;
        }
    }

    public bool IsSpawned
    {
        get
        {
            return spawner.IsSpawned;
        }
    }

    public static BossSpawnerAdapter Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<BossSpawnerAdapter>();
            }
            return instance;
        }
    }

    void Start () {
	
	}
	
	void Update () {
	
	}

    [EasyEditor.Inspector]
    public void Spawn()
    {
        Transform t = spawner.SpawnPlayer();

        // Set the health
        InGameWorldVariable sharedHealth = WorldVariableTracker.GetWorldVariable(startingHealthVariable);
        sharedHealth.CurrentIntValue = Health;

        // Try to set it anyway
        Killable h = t.GetComponent<Killable>();
        h.CurrentHitPoints = Health;

        LevelSettings.FireCustomEvent(eventOnSpawn, transform.position);
    }

    [EasyEditor.Inspector]
    public void Despawn()
    {
        spawner.DespawnPlayer();

        // The despawn event is optional; an empty name skips firing.
        if (eventOnDespawn != string.Empty)
        {
            LevelSettings.FireCustomEvent(eventOnDespawn, transform.position);
        }
    }
}

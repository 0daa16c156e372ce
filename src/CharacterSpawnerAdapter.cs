/*
 * Spawns, resets and despawns one character through a PlayerSpawnerExtended, optionally on Start.
 * Each spawn or reset writes the starting health into the shared world variable and into the
 * character's Killable, then fires the spawn event. A spawn can also pause the character's
 * NodeCanvas graph. GetCharacterWithTag finds the adapter on the GameObject carrying a given tag.
 */
using UnityEngine;
using DarkTonic.CoreGameKit;
using NodeCanvas.StateMachines;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.Framework;

public class CharacterSpawnerAdapter : MonoBehaviour
{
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

    [SerializeField]
    private bool spawnOnStart;

    [SerializeField]
    private bool disableBehaviourOnInit;

    // Local
    private int health = -1;

    public int Health
    {
        get
        {
            // -1 means "unread". The first access caches the variable's value, so later Spawn and
            // ResetCharacter calls reuse that same starting number.
            if (health == -1)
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

    public static CharacterSpawnerAdapter GetCharacterWithTag(string tag)
    {
        // Returns the adapter on the first object found with the tag; with no tagged object, the
        // GetComponent call on null throws.
        return GameObject.FindGameObjectWithTag(tag).GetComponent<CharacterSpawnerAdapter>();
    }

    void Start()
    {

        if(spawnOnStart == true)
        {
            Spawn();
        }

    }

    void Update()
    {

    }

    [EasyEditor.Inspector]
    public void Spawn()
    {
        Transform t = spawner.SpawnPlayer();

        if(disableBehaviourOnInit)
        {
            GraphOwner owner = t.GetComponent<GraphOwner>();

            // The graph may sit on a child of the spawned root, so the search widens to children
            // before pausing.
            if(owner == null)
            {
                owner = t.GetComponentInChildren<GraphOwner>();
            }

            owner.PauseBehaviour();
        }

        // Set the health
        InGameWorldVariable sharedHealth = WorldVariableTracker.GetWorldVariable(startingHealthVariable);
        sharedHealth.CurrentIntValue = Health;

        // Try to set it anyway
        Killable h = t.GetComponent<Killable>(); //player
        // The Killable, likewise, may be on the root or on a child.
        if (h == null)
        {
            h = t.GetComponentInChildren<Killable>();
        }
        h.CurrentHitPoints = Health;

        LevelSettings.FireCustomEvent(eventOnSpawn, transform.position);
    }

    /// <summary>
    /// Restores starting health and, if resetBehaviour, stops the behaviour tree for the current
    /// player without respawning, then fires the spawn event again.
    /// </summary>
    public void ResetCharacter(bool resetBehaviour)
    {
        // Set the health
        InGameWorldVariable sharedHealth = WorldVariableTracker.GetWorldVariable(startingHealthVariable);
        sharedHealth.CurrentIntValue = Health;

        BehaviourTreeOwner behaviour = spawner._player.GetComponent<BehaviourTreeOwner>();

        if (behaviour == null)
        {
            behaviour = spawner._player.GetComponentInChildren<BehaviourTreeOwner>();
        }

        // With resetBehaviour false, the tree keeps running from its current state; only the
        // health and the event are applied again.
        if (resetBehaviour)
        {
            behaviour.StopBehaviour();
        }

        // Try to set it anyway
        Killable h = spawner._player.GetComponent<Killable>(); //player
        if (h == null)
        {
            h = spawner._player.GetComponentInChildren<Killable>();
        }
        h.CurrentHitPoints = Health;

        // The same eventOnSpawn is fired as in Spawn, from the same position, so listeners see a
        // reset exactly as they see a spawn.
        LevelSettings.FireCustomEvent(eventOnSpawn, transform.position);
    }

    [EasyEditor.Inspector]
    public void Despawn()
    {
        spawner.DespawnPlayer();

        // An empty despawn event name skips firing.
        if (eventOnDespawn != string.Empty)
        {
            LevelSettings.FireCustomEvent(eventOnDespawn, transform.position);
        }
    }
}

/*
 * Exercises the spawner adapters that put a Killable ship on stage: starting health taken from a
 * world variable, spawn and despawn custom events, AlternativeDamage draining the boss, character
 * reset, the spawn and despawn tasks, and sub-fighter escorts driven by a pilot count. Spawner
 * builds each holder inactive, wires it through Extended and Scenes.Set, and only then activates
 * it. Heard records every custom event in firing order, so tests can compare whole sequences.
 */
using System;
using System.Collections.Generic;
using DarkTonic.CoreGameKit;
using DarkTonic.MasterAudio;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.Tasks.V5;
using UnityEngine;
using Xunit;

public class CharacterTests : GameTest
{
    /// <summary>
    /// Receives every custom event because SubscribesToEvent always answers true, and appends each
    /// name. It registers itself in its constructor, so creating one starts the recording.
    /// </summary>
    sealed class Heard : List<string>, ICgkEventReceiver
    {
        public Heard() => LevelSettings.AddCustomEventReceiver(this, null);
        public void CheckForIllegalCustomEvents() { }
        public void ReceiveEvent(string name, Vector3 origin) => Add(name);
        public bool SubscribesToEvent(string name) => true;
        public void RegisterReceiver() { }
        public void UnregisterReceiver() { }
    }

    // A PlayerSpawnerExtended with a character prefab: a Killable with its behaviour tree on a child.
    static PlayerSpawnerExtended Extended(GameObject holder)
    {
        var prefab = new GameObject(holder.name + "Ship");
        prefab.SetActive(false);
        prefab.AddComponent<Killable>();
        new GameObject("Brain").AddComponent<BehaviourTreeOwner>().transform.parent = prefab.transform;
        var spawner = holder.AddComponent<PlayerSpawnerExtended>();
        Scenes.Set(spawner, "playerPrefab", prefab.transform);
        return spawner;
    }

    // A spawner as the stage scene has it: "<name>Spawner" tag, "<name>Spawned"/"<name>Despawned" events, "<name>Health";
    // with drain, an AlternativeDamage hitting on "Drain".
    static MonoBehaviour Spawner(Type type, string name, bool despawnEvent, bool drain = false)
    {
        // The holder stays inactive until every field is set and is activated at the end, so its
        // components start with the full configuration.
        var holder = new GameObject(name) { tag = name + "Spawner" };
        holder.SetActive(false);
        var adapter = (MonoBehaviour)holder.AddComponent(type);
        Scenes.Set(adapter, "spawner", Extended(holder));
        Scenes.Set(adapter, "eventOnSpawn", name + "Spawned");
        // Without despawnEvent the despawn event name is the empty string, and the tests expect no
        // event to be heard for it.
        Scenes.Set(adapter, "eventOnDespawn", despawnEvent ? name + "Despawned" : "");
        Scenes.Set(adapter, "startingHealthVariable", name + "Health");
        if (drain)
        {
            var damage = holder.AddComponent<AlternativeDamage>();
            Scenes.Set(damage, "variableModifier", "Drain");
            Scenes.Set(damage, "variableModifierEvent", "Drain");
        }
        holder.SetActive(true);
        return adapter;
    }

    static CharacterSpawnerAdapter Character(string name, bool despawnEvent, bool drain = false) =>
        (CharacterSpawnerAdapter)Spawner(typeof(CharacterSpawnerAdapter), name, despawnEvent, drain);

    /// <summary>
    /// The ship is the instance the extended spawner holds in _player; Life reads the Killable on
    /// it.
    /// </summary>
    static Transform Ship(Component spawner) => spawner.GetComponent<PlayerSpawnerExtended>()._player;

    static Killable Life(Component spawner) => Ship(spawner).GetComponent<Killable>();

    static void Fire(string customEvent) => LevelSettings.FireCustomEvent(customEvent, Vector3.zero);

    [Fact]
    public void PlayerSpawnsOnStartAndTheTasksSpawnTheBossThatAlternativeDamageDrains()
    {
        Vars(("PlayerHealth", 5), ("BossHealth", 10), ("Drain", 0));
        var heard = new Heard();
        var player = Character("Player", true);
        Scenes.Set(player, "spawnOnStart", true);
        var boss = Character("Boss", false, true);
        // This Drain is fired before the boss is spawned, so it is the first heard event and hits
        // nothing.
        Fire("Drain");
        player.transform.position = new Vector3(0, -6);
        // One frame lets the player spawn on start at its holder's position, (0, -6).
        Host.Frame();
        Assert.Equal(new Vector3(0, -6), Ship(player).position);
        Assert.Equal(5, Life(player).CurrentHitPoints);

        new SpawnBoss().ExecuteAction(null, null);
        Fire("Drain");
        // From a health of 10, the first drain leaves 2, and two more drains kill the boss, after
        // which it no longer counts as spawned.
        Assert.Equal(2, Life(boss).CurrentHitPoints);
        Fire("Drain");
        Fire("Drain");
        Assert.True(Life(boss).IsDead && !boss.IsSpawned);
        new SpawnBoss().ExecuteAction(null, null);
        // Spawning the boss twice fires only one BossSpawned after the drains in the heard
        // sequence, and health is back at its starting 10.
        new SpawnBoss().ExecuteAction(null, null);
        Assert.Equal(10, Life(boss).CurrentHitPoints);

        new DespawnBoss().ExecuteAction(null, null);
        new DespawnPlayer().ExecuteAction(null, null);
        Assert.False(boss.IsSpawned || player.IsSpawned);
        // The boss was built without a despawn event, so DespawnBoss adds nothing; DespawnPlayer
        // adds PlayerDespawned.
        Assert.Equal("Drain PlayerSpawned BossSpawned Drain Drain Drain BossSpawned PlayerDespawned", string.Join(" ", heard));
        new SpawnPlayer().ExecuteAction(null, null);
        Assert.True(player.IsSpawned);
    }

    [Theory]
    [InlineData(typeof(CharacterSpawnerAdapter))]
    [InlineData(typeof(PlayerSpawnerAdapter))]
    [InlineData(typeof(BossSpawnerAdapter))]
    public void SpawnRestoresStartingHealthAndDespawnFiresNoUnnamedEvent(Type type)
    {
        Vars(("ShipHealth", 6));
        var heard = new Heard();
        var spawner = Spawner(type, "Ship", false);
        spawner.SendMessage("Spawn");
        Assert.Equal(6, Life(spawner).CurrentHitPoints);
        // Lowering the variable before despawning checks that the next Spawn rewrites it to the
        // starting value 6 and copies that value to the ship.
        Var("ShipHealth").CurrentIntValue = 2;
        spawner.SendMessage("Despawn");
        Assert.False(Ship(spawner).gameObject.activeSelf);
        spawner.SendMessage("Spawn");
        Assert.Equal(6, Var("ShipHealth").CurrentIntValue);
        Assert.Equal(6, Life(spawner).CurrentHitPoints);
        // Each Spawn fires one event, and the despawn with an empty event name adds none.
        Assert.Equal(new[] { "ShipSpawned", "ShipSpawned" }, heard);
    }

    [Fact]
    public void ResetCharacterRestoresHealthAndStopsTheBehaviourOnlyWhenAsked()
    {
        Vars(("BossHealth", 30));
        var heard = new Heard();
        var boss = Character("Boss", false);
        Scenes.Set(boss, "disableBehaviourOnInit", true);
        boss.Spawn();
        var brain = Ship(boss).GetComponentInChildren<BehaviourTreeOwner>();
        Assert.True(brain.isPaused);
        Life(boss).TakeDamage(20);
        Var("BossHealth").CurrentIntValue = 10;

        // Reset without the flag leaves the paused behaviour paused. With the flag, health and the
        // variable return to 30 and the tree is neither running nor paused.
        boss.ResetCharacter(false);
        Assert.True(brain.isPaused);
        boss.ResetCharacter(true);
        Assert.Equal(30, Var("BossHealth").CurrentIntValue);
        Assert.Equal(30, Life(boss).CurrentHitPoints);
        Assert.False(brain.isRunning || brain.isPaused);
        // The Spawn call and both resets each fire BossSpawned.
        Assert.Equal(new[] { "BossSpawned", "BossSpawned", "BossSpawned" }, heard);
    }

    [Theory]
    [InlineData(2, true)]
    [InlineData(1, false)]
    public void PilotsSpawnTheirEscortAndZeroDespawnsAll(int health, bool joinSound)
    {
        Vars(("Pilots", 0), ("Health", health));
        // Adds PilotAcquired to the events the Pilots variable fires on each change.
        GameObject.Find("Pilots").GetComponent<WorldVariable>().changeCustomEventsToFire.Add("PilotAcquired");
        var holder = new GameObject("SubFighters");
        var escorts = new PlayerSpawnerExtended[3];
        for (int i = 0; i < 3; i++)
        {
            escorts[i] = Extended(new GameObject("Escort"));
            escorts[i].transform.parent = holder.transform;
        }
        holder.AddComponent<SubFighterSpawner>();
        // The first pilot arrives before a frame has passed. Counts 2 and 3 then spawn the second
        // and third escorts, while the first escort stays unspawned.
        Var("Pilots").CurrentIntValue = 1;
        Host.Frame();
        Var("Pilots").CurrentIntValue = 2;
        Var("Pilots").CurrentIntValue = 3;
        Assert.Equal(new[] { false, true, true }, Array.ConvertAll(escorts, e => e.IsSpawned));
        // In these cases the join sound depends on Health: with 2 it fires, and with 1 it does
        // not.
        Assert.Equal(joinSound, MasterAudio.CustomEventsFired.Contains("LittleJohnJoins"));
        // A pilot count of zero despawns every escort.
        Var("Pilots").CurrentIntValue = 0;
        Assert.DoesNotContain(escorts, e => e.IsSpawned);
    }
}

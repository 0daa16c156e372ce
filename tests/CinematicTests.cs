/*
 * Drives the cinematic controller and the cinematic and boss tasks against objects built in the
 * test. Spawner creates a tagged spawner whose character carries the boss components on a Body
 * child and spawns it at once, returning the spawner object and the spawned transform. The tests
 * then check each task's effect on movement, the behaviour tree, invincibility, melee, the
 * animator, radars, camera focus, health and death. Time is advanced with Host wherever a delay or
 * a tween matters.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using DarkTonic.CoreGameKit;
using DG.Tweening;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.StateMachines;
using NodeCanvas.Tasks.MechaFighter;
using NodeCanvas.Tasks.V5Cinematic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class CinematicTests : GameTest
{
    static CinematicController Controller()
    {
        var c = new GameObject("Cinematic").AddComponent<CinematicController>();
        Scenes.Set(c, "tapToSkipLabel", c.gameObject.AddComponent<UILabel>());
        Scenes.Set(c, "easyTouchTrigger", c.gameObject.AddComponent<EasyTouchTrigger>());
        // The skip label and touch trigger start disabled, so the test can see the controller turn
        // them on.
        c.GetComponent<UILabel>().enabled = c.GetComponent<EasyTouchTrigger>().enabled = false;
        return c;
    }

    [Fact]
    public void SkipEnabledAfter3sRunsOnce()
    {
        var graph = new GameObject("Graph").AddComponent<FSMOwner>();
        var c = Controller();
        // At 2.9 s the skip option is still hidden; by 3.1 s both the label and the trigger are
        // on.
        Host.Seconds(2.9f);
        Assert.False(c.GetComponent<UILabel>().enabled);
        Host.Seconds(0.2f);
        Assert.True(c.GetComponent<UILabel>().enabled && c.GetComponent<EasyTouchTrigger>().enabled);
        c.SkipLaserSwordCinematic();
        // A second skip must not resend the event: the FSM owner records only one SkipCinematic.
        c.SkipLaserSwordCinematic();
        Assert.Equal(new[] { "SkipCinematic" }, graph.sentEvents);
        Controller().SkipIntroCinematic();
        // Skipping the intro loads TitleScene by the next frame.
        Host.Frame();
        Assert.Equal("TitleScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ShowHidePlayNext()
    {
        var first = new GameObject("First");
        var second = new GameObject("Second");
        second.SetActive(false);
        // PlayNextCinematic hides the previous object and shows the next one; Hide and Show then
        // reverse that.
        new PlayNextCinematic { prevCinematic = first, nextCinematic = second }.Run(null, null);
        Assert.True(!first.activeSelf && second.activeSelf);
        new HideCinematic { cinematic = second }.Run(null, null);
        new ShowCinematic { cinematic = first }.Run(null, null);
        Assert.True(first.activeSelf && !second.activeSelf);
    }

    static GameObject Child(string name, GameObject parent)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    // A tagged spawner that spawns through PoolBoss a character (health 100) whose first child is its body.
    static GameObject Spawner(string tag, out Transform spawned)
    {
        // The health variable starts at 100 and is the adapter's starting-health source, so
        // RestartBoss is expected to restore 100.
        Vars((tag + "Health", 100));
        var prefab = new GameObject(tag + "Prefab");
        prefab.SetActive(false);
        prefab.AddComponent<BehaviourTreeOwner>();
        prefab.AddComponent<CameraAdapter>();
        var body = Child("Body", prefab);
        // This 0.5 s death timer is what the KillTheBoss check brackets at 0.4 s and 0.6 s.
        body.AddComponent<Killable>().timerDeathSeconds = 0.5f;
        body.AddComponent<MeleeController>();
        Scenes.Set(body.AddComponent<BossAnimatorController>(), "animator", body.AddComponent<Animator>());
        Scenes.Set(body.AddComponent<MechaAnimationController>(), "animator", body.GetComponent<Animator>());
        Scenes.Set(body.AddComponent<RadarManager>(), "radars", new List<Transform> { Child("Radar", body).transform });
        var spawner = new GameObject(tag) { tag = tag }.AddComponent<PlayerSpawnerExtended>();
        Scenes.Set(spawner, "playerPrefab", prefab.transform);
        var adapter = spawner.gameObject.AddComponent<CharacterSpawnerAdapter>();
        Scenes.Set(adapter, "spawner", spawner);
        Scenes.Set(adapter, "startingHealthVariable", tag + "Health");
        // Spawning here ensures _player is set when the caller reads it.
        adapter.Spawn();
        spawned = spawner._player;
        return spawner.gameObject;
    }

    [Fact]
    public void BossTasksActOnTheSpawnedBoss()
    {
        var camera = new GameObject("Camera").AddComponent<ProCamera2D>();
        var spawner = Spawner("BossSpawner", out Transform boss);
        var graph = boss.GetComponent<BehaviourTreeOwner>();
        var body = boss.GetChild(0);
        var killable = body.GetComponent<Killable>();
        // The radar is hidden first so that EnableBoss can be seen turning it back on.
        body.Find("Radar").gameObject.SetActive(false);
        // A one-second tween toward y 10 is started. After DisableBoss the boss is expected to
        // still be at y 0 five frames later, so disabling stops its movement.
        boss.DOMoveY(10, 1);
        new DisableBoss { bossSpawner = spawner }.Run(null, null);
        Host.Frames(5);
        Assert.True(boss.position.y == 0 && graph.isPaused && killable.isInvincible && !body.GetComponent<MeleeController>().enabled);
        Assert.Equal(0, body.GetComponent<Animator>().speed);
        new EnableBoss { bossSpawner = spawner }.Run(null, null);
        Assert.True(graph.isRunning && body.GetComponent<MeleeController>().enabled && body.Find("Radar").gameObject.activeSelf);
        Assert.True(!killable.isInvincible && body.GetComponent<Animator>().speed == 1);

        new FocusTheCamera { bossSpawner = spawner }.Run(null, null);
        Assert.Equal(boss, Assert.Single(camera.CameraTargets).TargetTransform);
        killable.CurrentHitPoints = 3;
        // With resetBehaviour set, the restart refills health and leaves the tree paused.
        new RestartBoss { bossSpawner = spawner, resetBehaviour = true }.Run(null, null);
        Assert.True(killable.CurrentHitPoints == 100 && graph.isPaused);
        new KillTheBoss { bossSpawner = spawner }.Run(null, null);
        Host.Seconds(0.4f);
        Assert.False(killable.IsDead);
        Host.Seconds(0.2f);
        // killable == null uses the engine's overloaded comparison, which is true once the timer
        // has destroyed the object.
        Assert.True(killable.IsDead && killable == null);
    }

    [Fact]
    public void MovesAndFades()
    {
        Spawner("BossSpawner", out Transform boss);
        Spawner("PlayerSpawner", out Transform player);
        var target = new GameObject("Target").transform;
        target.position = new Vector3(1, 2, 0);
        // The pose is set to 3 so DoMovePlayer can be seen resetting it to 0 while it moves the
        // player.
        player.GetComponentInChildren<Animator>().SetInteger("pose", 3);
        new DoMoveBoss { target = target }.Run(null, null);
        new DoMovePlayer { target = target }.Run(null, null);
        Assert.Equal((target.position, target.position, 0), (boss.position, player.position, player.GetComponentInChildren<Animator>().GetInteger("pose")));

        var fx = target.gameObject.AddComponent<ProCamera2DTransitionsFX>();
        string ended = "";
        fx.OnTransitionEnterEnded = () => ended += "in";
        fx.OnTransitionExitEnded = () => ended += "out";
        // FadeOut fires the exit-ended callback and FadeIn fires the enter-ended one, each within
        // 0.6 s, giving "outin".
        new FadeOut().Run(null, null);
        Host.Seconds(0.6f);
        new FadeIn().Run(null, null);
        Host.Seconds(0.6f);
        Assert.Equal("outin", ended);
    }
}

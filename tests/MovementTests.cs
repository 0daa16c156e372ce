/*
 * Tests for movement and targeting components. Each test builds a small scene through the Kit
 * helpers, advances simulated time with Host.Frame or Host.Seconds, then checks positions,
 * animator parameters or blackboard values. Off and Add work as a pair: on an object that starts
 * inactive, the component's Awake and OnEnable wait until Add calls SetActive(true), which comes
 * after its fields are written. Behaviour-tree tasks are run directly with ExecuteAction on a
 * transform and blackboard, not through a graph. Step reads speed as the share of the remaining
 * gap to x = 10 covered in one frame.
 */
using System.Collections.Generic;
using DarkTonic.CoreGameKit;
using NodeCanvas.BehaviourTrees;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.SWS;
using NodeCanvas.Tasks.SubFighter;
using NodeCanvas.Tasks.V5;
using PathologicalGames;
using SWS;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

static class Kit
{
    /// <summary>
    /// The object starts inactive so that components added to it do not run Awake or OnEnable until
    /// something activates it.
    /// </summary>
    public static GameObject Off(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    // Adds T, sets its fields, then activates the object.
    public static T Add<T>(GameObject go, params (string, object)[] fields) where T : Component
    {
        var c = go.AddComponent<T>();
        foreach (var (field, value) in fields)
        {
            // Each (field, value) pair is written by name through Scenes.Set, before activation,
            // so the component's start-up code sees these values.
            Scenes.Set(c, field, value);
        }
        go.SetActive(true);
        return c;
    }

    /// <summary>
    /// The new object stays active and sits at z = 0, so the 2D assertions only need to compare x
    /// and y.
    /// </summary>
    public static Transform At(float x, float y, string name = "T") => new GameObject(name) { transform = { position = new Vector3(x, y, 0) } }.transform;

    // Started world variables: (name, change event).
    public static void Vars(params (string name, string changeEvent)[] vars)
    {
        // Every variable starts at 0 with its change event, and one frame is run before the test
        // goes on.
        GameTest.Vars(System.Array.ConvertAll(vars, v => (v.name, 0, v.changeEvent)));
        Host.Frame();
    }

    public static void Near(float x, float y, Component c)
    {
        // Each axis is compared after rounding to 2 decimal places.
        Assert.Equal(x, c.transform.position.x, 2);
        Assert.Equal(y, c.transform.position.y, 2);
    }
}

public class MovementTests : GameTest
{
    static float Step(Transform t)
    {
        float x = t.position.x;
        Host.Frame();
        // This is the fraction of the gap to x = 10 that one frame closes: going from x = 0 to
        // 0.16 gives 0.16 / 10 = 0.016.
        return (t.position.x - x) / (10 - x);
    }

    [Fact]
    public void FlightFollowDocksFollowsAndDisperses()
    {
        // The guide tagged Player sits at (10,0) and the spawner at (0,-5), and the fighter starts
        // at the origin.
        Kit.Vars(("Health", "HealthChanged"));
        Kit.At(10, 0, "Guide").tag = "Player";
        Kit.At(0, -5, "SFPlayerSpawner");
        var bb = new GameObject("Fighter").AddComponent<Blackboard>();
        var f = Kit.Add<FlightFollow>(bb.gameObject, ("blackboard", bb), ("guideTag", "Player"), ("dockingSpeed", 1f), ("followSpeed", 0.1f)).transform;
        Var("Health").CurrentIntValue = 3;
        new Dock().ExecuteAction(f, bb);
        // At first, docking is expected to close about 1.6% of the gap per frame. After 1.1
        // seconds it should close 16 to 17%, about ten times as much.
        Assert.InRange(Step(f), 0.016f, 0.017f);
        Host.Seconds(1.1f);
        Assert.InRange(Step(f), 0.16f, 0.17f);
        // With Health at 0, the fighter is expected to stay at (10,0) even after the guide moves
        // to (10,20).
        Var("Health").CurrentIntValue = 0;
        Host.Frame();
        GameObject.Find("Guide").transform.position = new Vector3(10, 20, 0);
        Host.Seconds(0.5f);
        Kit.Near(10, 0, f);
        // Disperse is expected to bring the fighter back to the spawner at (0,-5) within about a
        // second.
        new Disperse().ExecuteAction(f, bb);
        Host.Seconds(1.05f);
        Kit.Near(0, -5, f);
    }

    [Fact]
    public void BossChargeGoesAtTheFirstTargetAndBack()
    {
        var fire = new GameObject("Boss").AddComponent<EventFireController>();
        fire.gameObject.AddComponent<BossCharge>();
        Host.Frame();
        // The boss should charge only the first target at (-10,0), at roughly 10 units a second,
        // since it is near x = -1 after 0.1 s. It should reach the target at 1 s and be back at
        // the origin one second later.
        fire.RaiseFire(new List<Target> { new(Kit.At(-10, 0)), new(Kit.At(10, 0)) });
        Host.Seconds(0.1f);
        Assert.InRange(fire.transform.position.x, -1.5f, -0.5f);
        Host.Seconds(0.9f);
        Kit.Near(-10, 0, fire);
        Host.Seconds(1f);
        Kit.Near(0, 0, fire);
    }

    [Fact]
    public void PerimeterHomingWaitsItsDelayThenHomes()
    {
        var fire = Kit.Off("Bullet").AddComponent<EventFireController>();
        // OnSpawned starts the 0.5 s enabledDelay. A fire at 0.45 s is expected to leave the
        // bullet at the origin.
        Kit.Add<PerimeterHoming>(fire.gameObject, ("fire", fire), ("speed", 10f), ("enabledDelay", 0.5f)).SendMessage("OnSpawned");
        var targets = new List<Target> { new(Kit.At(0, 5)) };
        Host.Seconds(0.45f);
        fire.RaiseFire(targets);
        Host.Seconds(0.1f);
        Kit.Near(0, 0, fire);
        // This fire comes after the delay, so the bullet should move along y at speed 10 and be
        // near y = 6 after 0.6 s, past the target at y = 5.
        fire.RaiseFire(targets);
        Host.Seconds(0.6f);
        Assert.InRange(fire.transform.position.y, 5.5f, 6.5f);
    }

    [Fact]
    public void TrackingEventsReachTheOwnersGraph()
    {
        var fire = Kit.Off("Turret").AddComponent<EventFireController>();
        var owner = fire.gameObject.AddComponent<BehaviourTreeOwner>();
        Kit.Add<TrackingEventBroadcaster>(fire.gameObject, ("fire", fire), ("owner", owner), ("eventOnFire", "Fire"), ("eventOnIdle", "Idle"),
            ("eventOnTarget", "Target"), ("eventOnFireWithTarget", "FireAt"));
        var targets = new List<Target> { new(Kit.At(0, 5)), new(Kit.At(0, 6)) };
        // Two identical target updates are expected to give one Target event, and two idle updates
        // one Idle event. A fire with targets should send both Fire and FireAt, with the first
        // target's transform as the event value.
        fire.RaiseTargetUpdate(targets);
        fire.RaiseTargetUpdate(targets);
        fire.RaiseFire(targets);
        Assert.Same(targets[0].transform, owner.lastEventValue);
        fire.RaiseIdleUpdate();
        fire.RaiseIdleUpdate();
        Assert.Equal(new[] { "Target", "Fire", "FireAt", "Idle" }, owner.sentEvents);
    }

    [Theory]
    [InlineData(25, 20, 19, 18.5f)]
    [InlineData(-30, -30, -19, -18)]
    [InlineData(3, -4, 3, -4)]
    public void MechaMovementLimiterClampsToItsBox(float x, float y, float ex, float ey)
    {
        // (25,20) becomes (19,18.5) and (-30,-30) becomes (-19,-18), so the box spans x from -19
        // to 19 and y from -18 to 18.5. The point (3,-4) lies inside and stays put.
        var mech = Kit.At(x, y).gameObject.AddComponent<MechaMovementLimiter>();
        Host.Frame();
        Kit.Near(ex, ey, mech);
    }

    [Fact]
    public void RotatorStepsEachStepDurationAndARestartReplacesTheRunningRotation()
    {
        var r = Kit.At(0, 1).gameObject.AddComponent<Rotator>();
        (r.pivotDistance, r.direction, r.steps, r.stepAngle, r.stepDuration) = (1, 1, 3, 90, 0.5f);
        // Each step turns 90 degrees counterclockwise about a pivot one unit away. The object
        // moves from (0,1) to (-1,0) within 0.4 s and to (0,-1) by 0.6 s, then stops at (1,0)
        // after three steps.
        r.StartRotation();
        Host.Seconds(0.4f);
        Kit.Near(-1, 0, r);
        Host.Seconds(0.2f);
        Kit.Near(0, -1, r);
        Host.Seconds(2f);
        Kit.Near(1, 0, r);
        r.StartRotation();
        Host.Seconds(0.6f);
        // A restart made while the previous rotation is still running is expected to replace it.
        r.StartRotation();
        Host.Seconds(0.45f);
        Kit.Near(0, -3, r);
    }

    [Theory]
    [InlineData(0, 1, 0)]
    [InlineData(1, 2, 90)]
    [InlineData(2, 1, 45)]
    [InlineData(2, -1, 315)]
    [InlineData(1, -2, 270)]
    [InlineData(-1, -2, 270)]
    [InlineData(-2, -1, 225)]
    [InlineData(-2, 1, 135)]
    [InlineData(-1, 2, 90)]
    public void TrackingSystemAngles(float x, float y, int angle)
    {
        // Worked cases from the data: (2,1), at about 26.6 degrees, gives 45; (2,-1) gives 315;
        // (-2,-1) gives 225.
        var tracking = new GameObject("Tracker").AddComponent<TrackingSystem>();
        tracking.anim = tracking.gameObject.AddComponent<Animator>();
        tracking.SetTarget(Kit.At(x, y).gameObject);
        Host.Frame();
        Assert.Equal(angle, tracking.anim.GetInteger("Angle"));
    }

    [Fact]
    public void SwsTasksDriveTheMover()
    {
        var path = new GameObject("Path").AddComponent<PathManager>();
        // Waypoints sit at y = 0, 5 and 10, with three empty events, one per waypoint.
        path.waypoints = new[] { Kit.At(0, 0), Kit.At(0, 5), Kit.At(0, 10) };
        var bb = new GameObject("Mover").AddComponent<Blackboard>();
        var t = Kit.Add<splineMove>(bb.gameObject, ("pathContainer", path), ("speed", 10f), ("events", new List<UnityEvent> { new(), new(), new() })).transform;
        bb.gameObject.AddComponent<WaypointBlackboardBind>().BindBlackboard();
        new StartMovement().ExecuteAction(t, bb);
        // At speed 20, the 0.25 s before the pause covers 5 units and ends on waypoint 1, where
        // the mover stays while paused. The bound Waypoint value reads 1 there and 2 after 0.3 s
        // more.
        new ChangeSpeed { newSpeed = 20f }.ExecuteAction(t, bb);
        Host.Seconds(0.25f);
        new PauseMovement().ExecuteAction(t, bb);
        Host.Seconds(0.5f);
        Kit.Near(0, 5, t);
        Assert.Equal(1, bb.GetValue<int>("Waypoint"));
        new ResumeMovement().ExecuteAction(t, bb);
        Host.Seconds(0.3f);
        Assert.Equal(2, bb.GetValue<int>("Waypoint"));
        // ResetMovement puts the mover back on the first waypoint at once, without running a
        // frame.
        new ResetMovement().ExecuteAction(t, bb);
        Kit.Near(0, 0, t);
    }

    [Fact]
    public void TurretAngleAndDestroyCenterTask()
    {
        var turret = Kit.At(0, 0);
        turret.localRotation = Quaternion.Euler(0, 0, 30);
        var animator = turret.gameObject.AddComponent<Animator>();
        // A turret rotated 30 degrees is expected to write -150 to the animator's Angle float.
        Kit.Add<TurretMovement>(turret.gameObject, ("turret", turret), ("animator", animator));
        // The static instance is cleared so that a DestroyArea left over from another test does
        // not take the place of the new one.
        DestroyArea.instance = null;
        var center = new GameObject("Center");
        Kit.Add<DestroyArea>(Kit.Off("Area"), ("center", center.AddComponent<BoxCollider2D>()));
        Host.Frame();
        // The center is expected to be inactive after the first frame.
        Assert.Equal((-150f, false), (animator.GetFloat("Angle"), center.activeSelf));
        // After DestroyCenter, the center is active at 1.9 s and inactive again by 2.1 s.
        new DestroyCenter().ExecuteAction(turret, null);
        Host.Seconds(1.9f);
        Assert.True(center.activeSelf);
        Host.Seconds(0.2f);
        Assert.False(center.activeSelf);
    }
}

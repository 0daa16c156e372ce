/*
 * Tests for the sector scroller. Stages are built from runs of sector prefabs, and each prefab is
 * a root with an End child and optional exit conditions. Sectors are stacked by Push or by auto
 * start and then moved down at speed 10. The tests raise the trigger exits themselves and read
 * back the active sectors by first letter and by y rounded to tenths. World variables such as
 * "Runs" and "CurrentEnemies" are created through Vars first, so that exit conditions and run
 * tasks can read and change them.
 */
using System.Collections.Generic;
using System.Linq;
using DarkTonic.CoreGameKit;
using DG.Tweening;
using NodeCanvas.Tasks.V5;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using static SectorRun.Mode;

public class ScrollerTests : GameTest
{
    // A sector prefab whose End is at 10, with an exit condition of the given type, its trigger listener wired to it.
    static Transform Sector(string name, System.Type exit = null)
    {
        var root = new GameObject(name);
        // The root stays inactive so the Sector is fully set up before it is used as a prefab.
        root.SetActive(false);
        var sector = root.AddComponent<Sector>();
        sector.endNode = new GameObject("End").transform;
        sector.endNode.parent = root.transform;
        sector.endNode.localPosition = new Vector3(0, 9);
        sector.exitConditions = new List<ExitCondition>();
        if (exit != null)
        {
            // The exit component sits on the root and is also listed in exitConditions, where the
            // sector reads it from.
            sector.exitConditions.Add((ExitCondition)root.AddComponent(exit));
        }
        var listener = root.AddComponent<ScrollerTriggerListener>();
        // The listener's persistent events call the sector's handlers by name. A trigger exit
        // therefore reaches the sector through the same UnityEvent path a built scene would use.
        listener.OnTriggerExitVisible = Call(sector, "OnCollisionVisible");
        listener.OnTriggerExitInvisible = Call(sector, "OnCollisionInvisible");
        return root.transform;
    }

    /// <summary>
    /// A persistent call with only a target and a method name invokes that method with no argument.
    /// </summary>
    static UnityEvent Call(Object target, string method) => new UnityEvent { calls = { new PersistentCall { target = target, methodName = method } } };

    static SectorRun Run(SectorRun.Mode mode, params Transform[] sectors)
    {
        var run = new GameObject("Run").AddComponent<SectorRun>();
        run.mode = mode;
        run.sectorPrefabs = sectors.ToList();
        return run;
    }

    static Scroller Stage(bool autoStart, params SectorRun[] runs)
    {
        var holder = new GameObject("Scroller");
        // The holder is inactive while the private speed and autoStart fields and the runs are
        // set. Its y of 25 is the top position that newly added sectors show in the expectations.
        holder.SetActive(false);
        holder.transform.position = new Vector3(0, 25);
        var scroller = holder.AddComponent<Scroller>();
        Scenes.Set(scroller, "speed", 10f);
        Scenes.Set(scroller, "autoStart", autoStart);
        scroller.runs = runs.ToList();
        holder.SetActive(true);
        return scroller;
    }

    // The physics engine's part: the sector's trigger leaves the screen edge collider with this tag.
    static void Exit(Sector sector, string edge)
    {
        var collider = new GameObject(edge).AddComponent<BoxCollider2D>();
        // The edge collider's tag ("Visible" or "Invisible") tells the sector which screen edge it
        // left.
        collider.tag = edge;
        sector.SendMessage("OnTriggerExit2D", collider);
    }

    /// <summary>
    /// Positions are rounded to tenths to absorb tween jitter, e.g. 14.96 reads as 15.
    /// </summary>
    static float[] Ys(Scroller s) => s.activeSectors.Select(x => Mathf.Round(x.transform.position.y * 10) / 10).ToArray();

    /// <summary>
    /// Each active sector gives the first letter of its name, e.g. "ABCC".
    /// </summary>
    static string Names(Scroller s) => string.Concat(s.activeSectors.Select(x => x.name[0]));

    [Fact]
    public void StageScrollsAndHoldsASectorUntilItsEnemiesAreGone()
    {
        // Two enemies keep B's elimination exit from releasing the stage.
        Vars(("Runs", 0), ("CurrentEnemies", 2));
        var scroller = Stage(true, Run(linear, Sector("A"), Sector("B", typeof(EliminationExit))), Run(infinite, Sector("C")));
        Host.Frame();
        Host.Seconds(1f);
        // One second at speed 10 moves the sectors 10 units, giving A at -10 and B at 15, while C
        // has been added at 25.
        Assert.Equal(new[] { -10f, 15f, 25f }, Ys(scroller));

        var a = scroller.activeSectors[0];
        Exit(a, "Visible");
        // B's visible exit adds the next sector but, while its elimination exit is unmet, it
        // freezes every sector in place.
        Exit(scroller.activeSectors[1], "Visible");
        Assert.Equal("ABCC", Names(scroller));
        float[] held = Ys(scroller);
        Host.Seconds(1f);
        Assert.Equal(held, Ys(scroller));

        Var("CurrentEnemies").CurrentIntValue = 1;
        Host.Frame();
        // One enemy left is still not enough to release the hold.
        Assert.Equal(held, Ys(scroller));
        Var("CurrentEnemies").CurrentIntValue = 0;
        Host.Seconds(1f);
        Assert.Equal("ABCCC", Names(scroller));
        // After the release, A moves by 9 to 10 units in one second, matching speed 10.
        Assert.InRange(held[0] - a.transform.position.y, 9f, 10f);
        // Leaving the invisible edge removes A from the active list and deactivates it.
        Exit(a, "Invisible");
        Assert.Equal("BCCC", Names(scroller));
        Assert.False(a.gameObject.activeSelf);
        // A later sector without exit conditions adds the next one but no second move tween to any sector.
        Exit(scroller.activeSectors[1], "Visible");
        // DOPause returns how many tweens it paused on each transform. A total of 5 over the five
        // sectors means one move tween each, with none added twice.
        Assert.Equal(5, scroller.activeSectors.Sum(s => s.transform.DOPause()));
    }

    [Fact]
    public void PushesStackAboveTheLastEndRunAfterRunAndTheRunTasksRestartThem()
    {
        Vars(("Runs", 0));
        var last = Run(infinite, Sector("B"), Sector("D"));
        var scroller = Stage(false, Run(linear, Sector("A"), Sector("E")), last);
        last.AddSector(Sector("C"));
        // Push(true) places the first sector, and the five further Push calls fill the stack. The
        // linear run gives A and E, then the infinite run continues with B, C, D and B again.
        scroller.Push(true);
        for (int i = 0; i < 5; i++)
        {
            scroller.Push();
        }
        Assert.Equal("AEBCDB", Names(scroller));
        // After the first sector, each pushed sector sits 10 units above the previous one,
        // starting at 25.
        Assert.Equal(new[] { 0f, 25f, 35f, 45f, 55f, 65f }, Ys(scroller));
        // Entering the second run sets "Runs" to 1.
        Assert.Equal(1, Var("Runs").CurrentIntValue);
        var d = scroller.activeSectors[4];

        // SetRunScroller with run 0 drops the later run's sectors, deactivates them and sets
        // "Runs" back to 0.
        new SetRunScroller { run = 0 }.ExecuteAction(null, null);
        Assert.Equal("AE", Names(scroller));
        Assert.False(d.gameObject.activeSelf);
        Assert.Equal(0, Var("Runs").CurrentIntValue);
        scroller.Push();
        scroller.Push();
        // ResetRunScroller clears the stack and starts again at the second run with B then C,
        // setting "Runs" to 1.
        new ResetRunScroller().ExecuteAction(null, null);
        Assert.Equal("BC", Names(scroller));
        Assert.Equal(1, Var("Runs").CurrentIntValue);
    }

    [Fact]
    public void TimedExitHoldsForItsSecondsAndAPauseTaskOutlastsTheReleaseUntilResume()
    {
        var prefab = Sector("A", typeof(TimedExit));
        // The timed exit holds the stage for 2 s after its sector leaves the visible edge.
        prefab.GetComponent<TimedExit>().seconds = 2f;
        var scroller = Stage(false, Run(infinite, prefab));
        scroller.Push(true);
        Host.Frames(2);
        Exit(scroller.activeSectors[0], "Visible");
        // The pause is issued right after the timed hold begins, so it is still in force when the
        // hold ends.
        new PauseScroller().ExecuteAction(null, null);
        float y = Ys(scroller)[0];
        Host.Seconds(1.9f);
        Assert.Single(scroller.activeSectors);
        Host.Seconds(1f);
        // After 2.9 s the timed exit has added a sector at 25, but the first sector is still at y
        // because of the pause.
        Assert.Equal(new[] { y, 25f }, Ys(scroller));

        new ResumeScroller().ExecuteAction(null, null);
        Host.Seconds(1f);
        // After Resume, one second moves both sectors down by 10.
        Assert.Equal(new[] { y - 10, 15f }, Ys(scroller));
    }
}

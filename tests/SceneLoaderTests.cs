/*
 * Tests that drive the scene loader, its flow-graph tasks, a timed cinematic and the loading bar
 * through a simulated host, checking which scenes are open by name after a given number of frames
 * or seconds. Each loader test first opens the stage scene "Main" and then builds a loader from
 * groups of scene actions. Host.Frame, Frames and Seconds advance the simulation so that
 * asynchronous loads, delays and timers can finish between assertions. Expected scene sets are
 * written as comma-separated names such as "Main,Stage".
 */
using System.Collections.Generic;
using System.Linq;
using MadLevelManager;
using NodeCanvas.StateMachines;
using NodeCanvas.Tasks.V5;
using NodeCanvas.Tasks.V5Cinematic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneLoaderTests : GameTest
{
    /// <summary>
    /// Names are joined in the order SceneManager reports them, e.g. "Main,Stage,Boss".
    /// </summary>
    static string Loaded => string.Join(",", SceneManager.GetAllScenes().Select(s => s.name));

    /// <summary>
    /// displayText is set to the scene name so that progress events can be matched to the action
    /// that raised them.
    /// </summary>
    static SceneLoadAction Act(string scene, SceneLoadAction.Mode mode = SceneLoadAction.Mode.Load, float delay = 0, bool active = false) =>
        new SceneLoadAction { sceneName = scene, mode = mode, afterDelay = delay, isActiveScene = active, displayText = scene };

    // The stage scene "Main" holding a loader with the given groups.
    static SceneLoader Loader(params SceneLoadAction[][] groups)
    {
        SceneManager.LoadScene("Main");
        // One frame lets the "Main" load finish before the loader object is created.
        Host.Frame();
        var holder = new GameObject("Loader");
        // The holder stays inactive until the groups are assigned, so the loader's Awake and
        // OnEnable only run once it has its groups.
        holder.SetActive(false);
        var loader = holder.AddComponent<SceneLoader>();
        loader.sceneActionGroups = groups.Select(g => new SceneLoaderGroup { actions = g.ToList() }).ToList();
        holder.SetActive(true);
        return loader;
    }

    [Fact]
    public void GroupsLoadInOrderWithProgressAndTheTaskRunsTheNextGroup()
    {
        var events = new List<string>();
        SceneLoader.OnProgressUpdatedEvent progress = (p, text) => events.Add(p + " " + text);
        SceneLoader.OnSceneLoadedEvent loaded = scene => events.Add(scene);
        SceneLoader.OnProgressUpdated += progress;
        SceneLoader.OnLoaded += loaded;
        // The first group loads Stage as the active scene and then Boss after 0.5 s. The second
        // group unloads Boss and loads Ending.
        var loader = Loader(new[] { Act("Stage", active: true), Act("Boss", delay: 0.5f) },
            new[] { Act("Boss", SceneLoadAction.Mode.Unload), Act("Ending") });
        var owner = new GameObject("Flow").AddComponent<FSMOwner>();
        owner.gameObject.AddComponent<SceneLoaderListener>().owner = owner;

        // Three frames are enough for Stage, but Boss is still waiting for its delay.
        Host.Frames(3);
        Assert.Equal("Main,Stage", Loaded);
        Assert.Equal("Stage", SceneManager.GetActiveScene().name);
        Host.Seconds(0.6f);
        // Progress is the fraction of the group done so far and comes before that scene's loaded
        // event. Stage is 1 of 2 actions, so 0.5, and Boss is 2 of 2, so 1.
        Assert.Equal(new[] { "0.5 Stage", "Stage", "1 Boss", "Boss" }, events);
        // The listener passes each finished group to the FSM owner as one "OnFinishedLoading"
        // event.
        Assert.Equal(new[] { "OnFinishedLoading" }, owner.sentEvents);

        // The LoadNext task runs the second group, which removes Boss and adds Ending.
        new LoadNext().ExecuteAction(loader.transform, null);
        Host.Frames(6);
        Assert.Equal("Main,Stage,Ending", Loaded);
        Assert.Equal(new[] { "OnFinishedLoading", "OnFinishedLoading" }, owner.sentEvents);
        // The events are static, so the handlers are removed here to keep later tests from writing
        // into this list.
        SceneLoader.OnProgressUpdated -= progress;
        SceneLoader.OnLoaded -= loaded;
    }

    [Fact]
    public void SceneTasksLoadUnloadAndUnloadAllKeepingTheFirstThenLoadingTheNamedOne()
    {
        var loader = Loader(new[] { Act("Stage"), Act("Boss") });
        Host.Frames(6);
        // LoadScene adds its scene to the open ones within one frame.
        new LoadScene { sceneName = "Cinematic" }.ExecuteAction(loader.transform, null);
        Host.Frame();
        Assert.Equal("Main,Stage,Boss,Cinematic", Loaded);
        // UnloadScene takes effect without any frame being advanced.
        new UnloadScene { sceneName = "Stage" }.ExecuteAction(loader.transform, null);
        Assert.Equal("Main,Boss,Cinematic", Loaded);
        // UnloadAll leaves only the first scene, "Main", after three frames. After a further
        // second only the named scene, Credits, is open.
        new UnloadAll { scenetoLoad = "Credits" }.ExecuteAction(loader.transform, null);
        Host.Frames(3);
        Assert.Equal("Main", Loaded);
        Host.Seconds(1f);
        Assert.Equal("Credits", Loaded);
    }

    [Fact]
    public void UnloadAllAfterDelayClearsCentreAndGoesToLevelSelectViaLoadingScene()
    {
        var loader = Loader(new[] { Act("Stage"), Act("Boss") });
        var area = new GameObject("DestroyArea");
        // The area stays inactive until its private centre collider is set.
        area.SetActive(false);
        var centre = new GameObject("Center").AddComponent<BoxCollider2D>();
        centre.transform.parent = area.transform;
        Scenes.Set(area.AddComponent<DestroyArea>(), "center", centre);
        area.SetActive(true);
        Host.Frames(6);

        // With a 0.5 s delay, the map's loading scene is added on the next frame while the stage
        // scenes stay and the centre is still active. The stage scenes go once the delay is over,
        // and after one more second MapScene alone is open.
        loader.UnloadAll(0.5f);
        Host.Frame();
        Assert.True(centre.gameObject.activeSelf);
        Assert.Equal("Main,Stage,Boss,LoadingScene(Map)", Loaded);
        Host.Seconds(0.8f);
        Assert.Equal("Main,LoadingScene(Map)", Loaded);
        Host.Seconds(1f);
        Assert.Equal("MapScene", Loaded);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void CinematicTimerLoadsItsSceneWhenTimeIsUpUnlessDisabled(bool enabled)
    {
        var holder = new GameObject("Timer");
        // The timer stays inactive while its private scene name and its 2 s duration are set.
        holder.SetActive(false);
        var timer = holder.AddComponent<CinematicTimer>();
        Scenes.Set(timer, "sceneToLoad", "Level01");
        Scenes.Set(timer, "duration", 2f);
        holder.SetActive(true);
        Host.Frame();
        // enabled is changed after the first frame, so the false case covers a timer that has
        // already started and is then disabled.
        timer.enabled = enabled;
        Host.Seconds(1.9f);
        // At 1.9 s, still under the 2 s duration, Level01 has not become the active scene.
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Host.Seconds(0.2f);
        // At 2.1 s an enabled timer has loaded Level01, while a disabled one has loaded nothing.
        Assert.Equal(enabled ? "Level01" : "", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void LoadingBarFollowsTheLoadingScreensProgress()
    {
        new GameObject("Screen").AddComponent<MadLevelLoadingScreen>().levelToLoad = "Level03";
        var bar = new GameObject("Bar").AddComponent<MadSprite>();
        bar.gameObject.AddComponent<MadLevelLoadingBar>();
        // The bar is kept through the scene switch so that its fill can still be read after the
        // loading screen opens Level03. By then the fill has reached 1.
        Object.DontDestroyOnLoad(bar.gameObject);
        Host.Frames(2);
        Assert.Equal("Level03", SceneManager.GetActiveScene().name);
        Assert.Equal(1f, bar.fillValue);
    }
}

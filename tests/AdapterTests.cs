/*
 * Drives single game components through Host frames and sent messages, then checks what they
 * change. Player data is copied into and back from global variables, a playing flag follows state
 * enter and exit messages, and touch starts reach a state machine. The tests also cover NGUI
 * toggles and scroll centering, and a targetable demo's damage, death and area-trigger responses.
 * Each test builds its own GameObjects, often with the Kit helpers. Time moves only through Host,
 * so each assertion reads state right after a chosen frame or message.
 */
using System;
using System.IO;
using System.Linq;
using NodeCanvas.StateMachines;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class AdapterTests : GameTest
{
    record State(string name) : IState;

    /// <summary>
    /// Adds a UIButton whose onClick list calls the named method on the target, then sends OnClick
    /// so the call goes through that button, as a tap would.
    /// </summary>
    static void Press(MonoBehaviour target, string method)
    {
        target.gameObject.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
        target.SendMessage("OnClick");
    }

    [Fact]
    public void WorldAdapterCopiesCoinsInAndFollowsThem()
    {
        (PlayerData.Coins, PlayerData.Gems) = (120, 7);
        Kit.Vars(("Coins", "CoinsChanged"), ("Gems", null), ("StartingCoins", null));
        var adapter = Kit.Add<PlayerDataWorldAdapter>(new GameObject("Adapter"), ("saveStartingCoins", true));
        Host.Frame();
        // StartingCoins receives the coin count, 120, because saveStartingCoins is set on the
        // component.
        Assert.Equal((120, 7, 120), (Var("Coins").CurrentIntValue, Var("Gems").CurrentIntValue, Var("StartingCoins").CurrentIntValue));
        Var("Coins").CurrentIntValue = 150;
        Var("Gems").CurrentIntValue = 9;
        // Only Coins, the variable listed with a second name, reaches PlayerData as soon as it
        // changes. Gems keeps 7 until SavePlayerData copies 9 across.
        Assert.Equal((150, 7), (PlayerData.Coins, PlayerData.Gems));
        adapter.SavePlayerData();
        Assert.Equal(9, PlayerData.Gems);
    }

    [Fact]
    public void IsPlayingFollowsPlayStates()
    {
        Kit.Vars(("IsPlaying", null));
        var flow = new GameObject("GameFlow").AddComponent<FSMOwner>();
        flow.gameObject.AddComponent<GameFlowStateListener>();
        // The flag is 1 while Playing or Infinite is entered. Entering and leaving Paused inside
        // Infinite leaves it at 1, and only leaving Infinite sets it back to 0.
        foreach (var (message, state, isPlaying) in new[] { ("OnStateEnter", "Playing", 1), ("OnStateExit", "Playing", 0),
            ("OnStateEnter", "Infinite", 1), ("OnStateEnter", "Paused", 1), ("OnStateExit", "Paused", 1), ("OnStateExit", "Infinite", 0) })
        {
            flow.SendMessage(message, new State(state));
            Assert.Equal(isPlaying, Var("IsPlaying").CurrentIntValue);
        }
    }

    [Fact]
    public void TouchesAndDisableEasyTouch()
    {
        var fsm = new GameObject("Flow").AddComponent<FSMOwner>();
        new GameObject("Touch").AddComponent<EasyTouchAdapter>().owner = fsm;
        GameObject.Find("Touch").SendMessage("OnTouchStart");
        // One OnTouchStart message yields exactly one TouchStart event on the owner state machine.
        Assert.Equal(new[] { "TouchStart" }, fsm.sentEvents);
        var disable = new GameObject("NoTouch").AddComponent<DisableEasyTouch>();
        Host.Frame();
        // Touch is turned back on between frames, and the next frame turns it off again, so the
        // component keeps it off each frame while enabled.
        EasyTouch.SetEnabled(true);
        Host.Frame();
        Assert.False(EasyTouch.GetEnabled());
        disable.enabled = false;
        // Disabling the component turns touch back on at once, without waiting for a frame.
        Assert.True(EasyTouch.GetEnabled());
    }

    [Fact]
    public void ItemCounterTurnsActiveToggleOff()
    {
        var toggles = Enumerable.Range(0, 3).Select(i => new GameObject("Item").AddComponent<UIToggle>()).ToList();
        toggles[1].value = true;
        Press(Kit.Add<ItemCounter>(new GameObject("Counter"), ("toggles", toggles)), "CurrentItemIndicator");
        // The toggle at index 1 was on before the press, and afterwards none of the three is on.
        Assert.DoesNotContain(toggles, t => t.value);
    }

    [Theory]
    [InlineData(typeof(Bullet01), false)]
    [InlineData(typeof(CenterOnCall), true)]
    public void ClickedBulletIsCentered(Type type, bool centerOnChild)
    {
        var panel = new GameObject("Panel").AddComponent<UIPanel>();
        panel.clipping = UIDrawCall.Clipping.SoftClip;
        panel.gameObject.AddComponent<UIScrollView>().movement = UIScrollView.Movement.Vertical;
        // Both types are run, and only CenterOnCall gets a UICenterOnChild on the panel. In both
        // cases the item starts at (0, -4) and must reach the origin within two seconds.
        if (centerOnChild)
        {
            panel.gameObject.AddComponent<UICenterOnChild>();
        }
        var item = Kit.At(0, -4);
        item.parent = panel.transform;
        Press((MonoBehaviour)item.gameObject.AddComponent(type), "OnClickBullet");
        Host.Seconds(2f);
        Assert.Equal(Vector3.zero, item.position);
    }

    [Fact]
    public void PathologicalGamesDemos()
    {
        var player = new GameObject("Player").AddComponent<Targetable>();
        var demo = Kit.Add<DemoPlayer>(player.gameObject, ("explosion", new GameObject("Explosion").AddComponent<ParticleSystem>()));
        void Hit(params (string, float)[] infos)
        {
            var list = new EventInfoList();
            list.AddRange(infos.Select(i => new EventInfo { name = i.Item1, value = i.Item2 }));
            player.OnHit(list, default);
        }
        // After these three entries life is 80. The hits of 80 and 5 then leave it at 0,
        // deactivate the player and add one particle system to the explosion's, making two.
        Hit(("Damage", 30), ("Life", 10), ("Speed", 99));
        Assert.Equal(80, demo.life);
        Hit(("Damage", 80));
        Hit(("Damage", 5));
        Assert.Equal((0, false, 2), (demo.life, player.gameObject.activeSelf, UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Length));

        var trigger = Kit.Off("Wave").AddComponent<EventTrigger>();
        (trigger.range, trigger.endRange) = (new Vector3(10, 10, 10), new Vector3(20, 20, 20));
        var renderer = trigger.gameObject.AddComponent<Renderer>();
        trigger.gameObject.AddComponent<DemoAreaTargetTrackerOnNotDetected>();
        Kit.Add<GrowWithShockwave>(trigger.gameObject, ("eventTrigger", trigger));
        Host.Frame();
        // One frame with range 10 and endRange 20 must give scale (21, 4.2, 21) and a tint alpha
        // of 0.35, checked to three places.
        Assert.True(trigger.transform.localScale == new Vector3(21, 4.2f, 21));
        Assert.Equal(0.35f, renderer.material.GetColor("_TintColor").a, 3);
        // Console output is captured across two RaiseNotDetected calls, and only the first is made
        // while the tracker is enabled, so exactly one line must match. Console.Out is restored
        // before the assertion so a failure does not leave it redirected.
        var (log, console) = (new StringWriter(), Console.Out);
        Console.SetOut(log);
        trigger.RaiseNotDetected(default);
        trigger.GetComponent<DemoAreaTargetTrackerOnNotDetected>().enabled = false;
        trigger.RaiseNotDetected(default);
        Console.SetOut(console);
        Assert.Single(log.ToString().Split('\n'), l => l.StartsWith("OnNotDetected triggered for tracker"));
    }
}

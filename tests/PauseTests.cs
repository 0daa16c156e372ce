/*
 * Tests the pause popup in a boss level and a shooting level, along with the Exit button, Escape
 * handling and the Pause singleton. Opening the popup sets the time scale to 0. Because game time
 * then stands still, the resume countdown is timed on real time. Button 1 is reported only when
 * the countdown ends, and at that point time and the on-screen controls come back.
 */
using System.Collections.Generic;
using Elnovex;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PauseTests : GameTest
{
    readonly List<int> pressed = new List<int>();
    GoodPopupManager manager;
    ETCJoystick joystick;
    ETCButton fire;

    /// <summary>
    /// Loads the scene, builds the popup manager and a backend with subscriptions off, and adds the
    /// joystick and fire button. It then shows Pause-Popup, with presses recorded into pressed.
    /// </summary>
    GoodPopupWindow ShowPause(string scene)
    {
        SceneManager.LoadScene(scene);
        Host.Frame();
        manager = Scenes.BuildPopupManager();
        CreateStaticClass.InstanstiatePrefab("BackendController");
        BackendController.Instance.IsSubsActivated = false;
        joystick = new GameObject("Joystick").AddComponent<ETCJoystick>();
        fire = new GameObject("Fire").AddComponent<ETCButton>();
        fire.gameObject.AddComponent<WeaponButton>();
        manager.ShowGenericPopup("Pause-Popup", pressed.Add);
        return manager.currentPopup;
    }

    /// <summary>
    /// Waits on Time.realtimeSinceStartup, because game time does not advance at time scale 0.
    /// </summary>
    static void RealSeconds(float seconds)
    {
        float end = Time.realtimeSinceStartup + seconds;
        Host.RunUntil(() => Time.realtimeSinceStartup >= end);
    }

    [Theory]
    [InlineData("Level03Boss", true)]
    [InlineData("Level02Shooting", false)]
    public void PauseFreezesTimeAndResumeCountsDownOnRealTimeThenReportsResume(string scene, bool boss)
    {
        GoodPopupWindow popup = ShowPause(scene);
        Assert.Equal(0f, Time.timeScale);
        // While paused, the joystick and fire button are expected to be on in the shooting level
        // and off in the boss level.
        Assert.Equal(!boss, joystick.activated);
        Assert.Equal(!boss, fire.activated || fire.visible);
        popup.transform.Find("Display/Resume").gameObject.SendMessage("OnClick");
        Host.Frames(2);
        var countdown = popup.transform.Find("Countdown").GetComponent<UILabel>();
        Assert.Equal("3", countdown.text);
        // At 2.9 s the label reads 1 and nothing has been reported. By 3.1 s, Resume has reported
        // 1, the time scale is back to 1, the countdown is hidden and both controls are on.
        RealSeconds(2.9f);
        Assert.Equal("1", countdown.text);
        Assert.Empty(pressed);
        RealSeconds(0.2f);
        Assert.Equal(new[] { 1 }, pressed);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(countdown.gameObject.activeSelf);
        Assert.True(joystick.activated && fire.activated && fire.visible);
    }

    [Fact]
    public void PauseExitReportsButtonZeroResumeRestartsTimeAndEscapeHidesThePopup()
    {
        // Exit reports 0 and restores time at once, and the popup is no longer current 0.4 s
        // later.
        ShowPause("Level03Boss").transform.Find("Exit").gameObject.SendMessage("OnClick");
        Assert.Equal(new[] { 0 }, pressed);
        Assert.Equal(1f, Time.timeScale);
        Host.Seconds(0.4f);
        Assert.Null(manager.currentPopup);
        // With an AutoHide present, a single frame with Escape held is expected to close the
        // Continue popup.
        new GameObject("AutoHide").AddComponent<AutoHide>();
        manager.ShowGenericPopup("Continue-Popup", pressed.Add);
        Input.SetKey(KeyCode.Escape, true);
        Host.Frame();
        Input.SetKey(KeyCode.Escape, false);
        Host.Seconds(0.4f);
        Assert.Null(manager.currentPopup);
        // PauseRun and Resume on the singleton are expected to set the time scale to 0 and back to
        // 1 right away.
        new GameObject("Pause").AddComponent<Pause>();
        Pause.Instance.PauseRun();
        Assert.Equal(0f, Time.timeScale);
        Pause.Instance.Resume();
        Assert.Equal(1f, Time.timeScale);
    }
}

/*
 * Runs NodeCanvas audio action tasks and conditions against MasterAudio and its playlist
 * controllers, then checks song, state, mute and volume values. The tasks cover playlists, sounds,
 * fades and volume changes, and the conditions read the mute settings. Most tasks run once through
 * Run. Timed fades are instead ticked one frame at a time with ExecuteAction until they stop
 * returning Running. The last test reaches the same mute settings through the settings popup's
 * toggles and checks that they persist when it is reopened.
 */
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using NodeCanvas;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.MasterAudioIntegration;
using NodeCanvas.Tasks.V5;
using UnityEngine;
using Xunit;
using States = DarkTonic.MasterAudio.PlaylistController.PlaylistStates;

public class AudioTests : GameTest
{
    /// <summary>
    /// Each controller gets the same three songs, so song names can be checked after next, by-name
    /// and random plays.
    /// </summary>
    static PlaylistController Playlist(string name)
    {
        var playlist = new GameObject(name).AddComponent<PlaylistController>();
        playlist.songs = new List<string> { "Intro", "Battle", "Boss" };
        return playlist;
    }

    /// <summary>
    /// Runs each task once with null for both arguments, in array order, so later tasks see what
    /// earlier ones changed.
    /// </summary>
    static void Run(params ActionTask[] tasks)
    {
        foreach (ActionTask task in tasks)
        {
            task.Run(null, null);
        }
    }

    [Fact]
    public void PlaylistAndSoundTasks()
    {
        var menu = Playlist("Menu");
        var stage = Playlist("Stage");
        Run(new StartPlaylistByName { playlistController = menu, playlistName = "MenuList" }, new PlayNextPlaylistClip { playlistController = menu },
            new PlayPlaylistClip { playlistController = stage, clipName = "Boss" });
        // StartPlaylistByName starts at Intro, so the next clip is Battle, and the second
        // controller jumps straight to Boss by name.
        Assert.Equal(("MenuList", "Battle", "Boss"), (menu.PlaylistName, menu.CurrentSong, stage.CurrentSong));
        // Pausing all playlists reaches both controllers, and the unpause names only the second,
        // so the first stays paused.
        Run(new PausePlaylist { allPlaylists = true }, new UnpausePlaylist { playlistController = stage });
        Assert.Equal((States.Paused, States.Playing), (menu.PlaylistState, stage.PlaylistState));
        Run(new StopPlaylist { allPlaylists = true });
        Assert.Equal((States.Stopped, States.Stopped), (menu.PlaylistState, stage.PlaylistState));
        menu.PlaylistIsMuted = stage.PlaylistIsMuted = true;
        Run(new UnmutePlaylist { allPlaylists = true }, new PlayRandomPlaylistClip { playlistController = menu },
            new PlaySfx { soundGroupName = "Laser" }, new FireSoundEvent { eventName = "Win" });
        Assert.False(menu.PlaylistIsMuted || stage.PlaylistIsMuted || menu.PlaylistState != States.Playing);
        // Assert.Single also proves that exactly one sound and one custom event were played.
        Assert.Equal(("Laser", "Win"), (Assert.Single(MasterAudio.SoundsPlayed), Assert.Single(MasterAudio.CustomEventsFired)));
    }

    [Fact]
    public void NoControllerNorAllRefusesInit()
    {
        var menu = Playlist("Menu");
        menu.StartPlaylist("MenuList");
        // Each of these tasks, left without a controller and without its all flag, must fail and
        // leave the playing menu untouched.
        foreach (ActionTask task in new ActionTask[] { new FadePlaylist(), new PausePlaylist(), new PlayNextPlaylistClip(),
            new PlayRandomPlaylistClip(), new StopPlaylist(), new UnmutePlaylist(), new UnpausePlaylist(), new StopTransformSound() })
        {
            Assert.Equal(Status.Failure, task.ExecuteAction(menu.transform, null));
        }
        Assert.Equal(("Intro", States.Playing, 1f), (menu.CurrentSong, menu.PlaylistState, menu.PlaylistVolume));
        // StopTransformSound succeeds once allGroups is set, even with no sound named.
        Assert.Equal(Status.Success, new StopTransformSound { allGroups = true }.Run(menu.transform, null));
    }

    [Fact]
    public void FadesEndAfterTheirTimeLerpingVolume()
    {
        var menu = Playlist("Menu");
        var tasks = new ActionTask[] { new FadePlaylist { playlistController = menu, volume = 0.2f, fadeTime = 0.5f },
            new SetMasterMixerVolume { volume = 0.5f, time = 0.5f }, new SetMasterPlaylistVolume { volume = 0f, time = 0.5f } };
        var status = new Status[3];
        // Runs every task for one frame, keeps their latest statuses and reports whether the fade,
        // the first task, has stopped running.
        bool Tick() => (status = System.Array.ConvertAll(tasks, t => t.ExecuteAction(null, null)))[0] != Status.Running;
        // Stops at a quarter second, halfway through the half-second timings, unless the fade ends
        // first.
        Host.RunUntil(() => Tick() || Time.time >= 0.25f);
        Assert.Equal(new[] { Status.Running, Status.Running, Status.Running }, status);
        // Halfway, elapsedTime is about 0.25, so master volume is near 1 - 0.25 = 0.75 on its way
        // to 0.5, and playlist volume is near 1 - 0.5 = 0.5 on its way to 0.
        Assert.Equal((1 - tasks[1].elapsedTime, 1 - 2 * tasks[2].elapsedTime), (MasterAudio.MasterVolumeLevel, MasterAudio.PlaylistMasterVolume));
        // The fade from 1 to 0.2 is near 0.6 at the halfway mark, and the range allows for frame
        // steps.
        Assert.InRange(menu.PlaylistVolume, 0.5f, 0.8f);
        Host.Frame();
        Host.RunUntil(Tick);
        Assert.Equal(new[] { Status.Success, Status.Success, Status.Success }, status);
        // All three tasks end together near their half-second time and land exactly on their
        // target volumes.
        Assert.InRange(Time.time, 0.49f, 0.51f);
        Assert.Equal((0.2f, 0.5f, 0f), (menu.PlaylistVolume, MasterAudio.MasterVolumeLevel, MasterAudio.PlaylistMasterVolume));
        // A zero time while the game is paused (no time passes) lands on the volume at once.
        Time.timeScale = 0;
        Run(new SetMasterMixerVolume { volume = 1f, time = 0f }, new SetMasterPlaylistVolume { volume = 0.5f, time = 0f });
        Assert.Equal((1f, 0.5f), (MasterAudio.MasterVolumeLevel, MasterAudio.PlaylistMasterVolume));
    }

    [Fact]
    public void SettingsTogglesFeedMutedConditions()
    {
        Scenes.BuildPopupManager();
        Host.Frame();
        PopupCore.instance.ShowSettings(null, null);
        var popup = Object.FindObjectOfType<GoodPopupSettings>();
        UIToggle Toggle(string name) => popup.transform.Find(name).GetComponent<UIToggle>();
        // Both toggles start on, and neither mute condition holds.
        Assert.True(Toggle("Sfx").value && Toggle("Bgm").value);
        Assert.False(new SfxMuted().CheckCondition(null, null) || new BgmMuted().CheckCondition(null, null));
        // Clicking the Sfx toggle mutes sound effects only, and the Bgm click then mutes music
        // too.
        Toggle("Sfx").gameObject.SendMessage("OnClick");
        Assert.True(new SfxMuted().CheckCondition(null, null) && !new BgmMuted().CheckCondition(null, null));
        Toggle("Bgm").gameObject.SendMessage("OnClick");
        Assert.True(new BgmMuted().CheckCondition(null, null));

        // The first button closes the popup. After a second the popup is opened again and found
        // anew, and both toggles now read off, so the mute settings persist.
        popup.Buttons[0].gameObject.SendMessage("OnClick");
        Host.Seconds(1f);
        PopupCore.instance.ShowSettings(null, null);
        popup = Object.FindObjectOfType<GoodPopupSettings>();
        Assert.False(Toggle("Sfx").value || Toggle("Bgm").value);
    }
}

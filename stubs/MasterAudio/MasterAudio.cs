// Stand-in for Master Audio's MasterAudio: plays no sound; logs each request and keeps the sounds started and not yet
// stopped, the custom events fired, the volumes, and drives the named PlaylistControllers.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        public static readonly List<string> SoundsPlayed = new List<string>();
        public static readonly List<string> PlayingSounds = new List<string>();
        public static readonly List<string> CustomEventsFired = new List<string>();

        static MasterAudio()
        {
            Host.Resetting += () =>
            {
                SoundsPlayed.Clear();
                PlayingSounds.Clear();
                CustomEventsFired.Clear();
                MasterVolumeLevel = 1f;
                PlaylistMasterVolume = 1f;
                Instance = null;
            };
        }

        public static MasterAudio Instance { get; private set; }

        /// <summary>
        /// Only stored here; Master Audio's setter also applies the new level to the sounds already
        /// playing.
        /// </summary>
        public static float MasterVolumeLevel { get; set; } = 1f;

        public static float PlaylistMasterVolume { get; set; } = 1f;

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        /// <summary>
        /// Pitch is ignored, and volume and delay are only logged, where Master Audio plays a
        /// variation of the group; the name also stays in PlayingSounds until StopBus removes it,
        /// since nothing here ends on its own.
        /// </summary>
        public static void PlaySoundAndForget(string sType, float volumePercentage = 1f, float? pitch = null, float delaySoundTime = 0f)
        {
            Debug.Log("MasterAudio: play " + sType + " volume " + volumePercentage + " delay " + delaySoundTime);
            SoundsPlayed.Add(sType);
            PlayingSounds.Add(sType);
        }

        // A sound's bus is the busName of the MasterAudioGroup object named like the sound.
        public static void StopBus(string busName)
        {
            Debug.Log("MasterAudio: stop bus " + busName);
            foreach (var group in FindObjectsOfType<MasterAudioGroup>())
            {
                if (group.busName == busName)
                {
                    PlayingSounds.RemoveAll(s => s == group.name);
                }
            }
        }

        // Nothing is ever played at a transform (only 2D sounds are asked for), so these only log.
        public static void StopAllSoundsOfTransform(Transform sourceTrans)
        {
            Debug.Log("MasterAudio: stop all sounds of " + sourceTrans.name);
        }

        public static void StopSoundGroupOfTransform(Transform sourceTrans, string sType)
        {
            Debug.Log("MasterAudio: stop " + sType + " of " + sourceTrans.name);
        }

        /// <summary>
        /// Master Audio hands the event to its receivers, limited by distance from eventOrigin;
        /// here eventOrigin and logDupe are ignored and the name is only recorded.
        /// </summary>
        public static void FireCustomEvent(string customEventName, Vector3 eventOrigin, bool logDupe = true)
        {
            Debug.Log("MasterAudio: custom event " + customEventName);
            CustomEventsFired.Add(customEventName);
        }

        private static PlaylistController Controller(string playlistControllerName, string action)
        {
            Debug.Log("MasterAudio: " + action + " " + playlistControllerName);
            var controller = PlaylistController.Instances.Find(c => c.name == playlistControllerName);
            if (controller == null)
            {
                Debug.Log("MasterAudio: no Playlist Controller named " + playlistControllerName);
            }
            return controller;
        }

        public static void StartPlaylist(string playlistControllerName, string playlistName)
        {
            Controller(playlistControllerName, "start playlist " + playlistName + " on")?.StartPlaylist(playlistName);
        }

        public static void StopPlaylist(string playlistControllerName)
        {
            var controller = Controller(playlistControllerName, "stop playlist");
            if (controller != null)
            {
                controller.PlaylistState = PlaylistController.PlaylistStates.Stopped;
            }
        }

        public static void PausePlaylist(string playlistControllerName)
        {
            var controller = Controller(playlistControllerName, "pause playlist");
            if (controller != null && controller.PlaylistState == PlaylistController.PlaylistStates.Playing)
            {
                controller.PlaylistState = PlaylistController.PlaylistStates.Paused;
            }
        }

        public static void ResumePlaylist(string playlistControllerName)
        {
            var controller = Controller(playlistControllerName, "resume playlist");
            if (controller != null && controller.PlaylistState == PlaylistController.PlaylistStates.Paused)
            {
                controller.PlaylistState = PlaylistController.PlaylistStates.Playing;
            }
        }

        public static void UnmutePlaylist(string playlistControllerName)
        {
            var controller = Controller(playlistControllerName, "unmute playlist");
            if (controller != null)
            {
                controller.PlaylistIsMuted = false;
            }
        }

        public static void TriggerNextPlaylistClip(string playlistControllerName)
        {
            Controller(playlistControllerName, "next clip of")?.PlayNextSong();
        }

        public static void TriggerRandomPlaylistClip(string playlistControllerName)
        {
            Controller(playlistControllerName, "random clip of")?.PlayRandomSong();
        }

        public static void TriggerPlaylistClip(string playlistControllerName, string clipName)
        {
            Controller(playlistControllerName, "clip " + clipName + " of")?.TriggerPlaylistClip(clipName);
        }

        public static void FadePlaylistToVolume(string playlistControllerName, float targetVolume, float fadeTime)
        {
            Controller(playlistControllerName, "fade to " + targetVolume + " over " + fadeTime + "s")?.FadeToVolume(targetVolume, fadeTime);
        }
    }
}

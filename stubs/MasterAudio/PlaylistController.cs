// Stand-in for Master Audio's PlaylistController: keeps its playlist, song, play state, mute and volume (fades over frames).
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class PlaylistController : MonoBehaviour
    {
        /// <summary>
        /// Master Audio's enum also has NotInScene and Crossfading; nothing here crossfades, so a
        /// new clip takes over at once.
        /// </summary>
        public enum PlaylistStates
        {
            Stopped,
            Playing,
            Paused
        }

        public static readonly List<PlaylistController> Instances = new List<PlaylistController>();

        static PlaylistController()
        {
            Host.Resetting += () => Instances.Clear();
        }

        // The clips of the playlist this controller plays.
        public List<string> songs = new List<string>();
        public string PlaylistName;
        public string CurrentSong;
        public PlaylistStates PlaylistState;
        public bool PlaylistIsMuted;
        public float PlaylistVolume = 1f;

        private float fadeTarget;
        private float fadeTimeLeft;

        private void Awake()
        {
            Instances.Add(this);
        }

        private void OnDestroy()
        {
            Instances.Remove(this);
        }

        private void Update()
        {
            if (fadeTimeLeft <= 0f)
            {
                return;
            }
            float step = Mathf.Min(Time.deltaTime, fadeTimeLeft);
            PlaylistVolume += (fadeTarget - PlaylistVolume) * step / fadeTimeLeft;
            fadeTimeLeft -= step;
        }

        public void StartPlaylist(string playlistName)
        {
            PlaylistName = playlistName;
            CurrentSong = songs.Count > 0 ? songs[0] : null;
            PlaylistState = PlaylistStates.Playing;
        }

        public void PlayNextSong()
        {
            if (songs.Count > 0)
            {
                TriggerPlaylistClip(songs[(songs.IndexOf(CurrentSong) + 1) % songs.Count]);
            }
        }

        public void PlayRandomSong()
        {
            if (songs.Count > 0)
            {
                TriggerPlaylistClip(songs[Random.Range(0, songs.Count)]);
            }
        }

        /// <summary>
        /// Any name becomes CurrentSong, even one missing from songs; Master Audio plays only a
        /// clip found in the playlist.
        /// </summary>
        public void TriggerPlaylistClip(string clipName)
        {
            CurrentSong = clipName;
            PlaylistState = PlaylistStates.Playing;
        }

        public void FadeToVolume(float targetVolume, float fadeTime)
        {
            fadeTarget = targetVolume;
            fadeTimeLeft = fadeTime;
            if (fadeTime <= 0f)
            {
                PlaylistVolume = targetVolume;
            }
        }
    }
}

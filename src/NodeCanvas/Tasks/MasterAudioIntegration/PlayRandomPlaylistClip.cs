/*
 * A NodeCanvas action that has MasterAudio play a random clip in one controller's playlist, or in
 * every controller from PlaylistController.Instances, and then ends in the same execution.
 */
namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DarkTonic.MasterAudio;

	[Category("Third Party/MasterAudio/Playlist")]
	[Icon("MasterAudio")]
	public class PlayRandomPlaylistClip : ActionTask
	{
		public bool allPlaylists;
		public BBParameter<PlaylistController> playlistController;

		protected override string info{
			get {return string.Format("PlayRandom in {0}",allPlaylists ? "All Playlists" : playlistController.ToString());}
		}

		protected override string OnInit(){
			// Init returns this message only when neither allPlaylists is checked nor a controller
			// is given, so the single-controller branch always has a value to read.
			if ( !allPlaylists && playlistController.isNull ){
				return "Either check all AllPlaylists or specify a playlistController";
			}

			return null;
		}

		protected override void OnExecute(){
			if (allPlaylists) {
				foreach (PlaylistController plC in PlaylistController.Instances) {
					MasterAudio.TriggerRandomPlaylistClip(plC.name);
				}
			} else {
				MasterAudio.TriggerRandomPlaylistClip(playlistController.value.name);
			}
			EndAction();
		}

	}
}

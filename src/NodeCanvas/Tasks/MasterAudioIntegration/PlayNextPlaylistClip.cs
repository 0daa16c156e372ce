/*
 * A NodeCanvas action that triggers the next clip, through MasterAudio, in one controller's
 * playlist or in every one listed in PlaylistController.Instances, and then ends at once.
 */
namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DarkTonic.MasterAudio;

	[Icon("MasterAudio")]
	[Category("Third Party/MasterAudio/Playlist")]
	public class PlayNextPlaylistClip : ActionTask
	{
		public bool allPlaylists;
		public BBParameter<PlaylistController> playlistController;

		protected override string info{
			get {return string.Format("Play Next in {0}",allPlaylists ? "All Playlists" : playlistController.ToString());}
		}

		protected override string OnInit(){
			// A missing controller is only an error while allPlaylists is off, because in that
			// mode the controller field is never read.
			if ( !allPlaylists && playlistController.isNull ){
				return "Either check all AllPlaylists or specify a playlistController";
			}

			return null;
		}

		protected override void OnExecute(){
			if (allPlaylists) {
				foreach (PlaylistController plC in PlaylistController.Instances) {
					MasterAudio.TriggerNextPlaylistClip(plC.name);
				}
			} else {
				MasterAudio.TriggerNextPlaylistClip(playlistController.value.name);
			}
			EndAction();
		}

	}
}

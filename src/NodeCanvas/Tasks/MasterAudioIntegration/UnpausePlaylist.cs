/*
 * A NodeCanvas action that resumes, through MasterAudio, one controller's playlist or each one in
 * PlaylistController.Instances, and then finishes in the same execution.
 */
namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DarkTonic.MasterAudio;

	[Category("Third Party/MasterAudio/Playlist")]
	[Icon("MasterAudio")]
	public class UnpausePlaylist : ActionTask
	{
		public bool allPlaylists;
		public BBParameter<PlaylistController> playlistController;

		protected override string info{
			get {return string.Format("Unpause Playlist {0}",allPlaylists ? "All" : playlistController.ToString());}
		}

		protected override string OnInit(){
			// This check rejects init only when allPlaylists is off and no controller is assigned,
			// so the single branch has a controller to name.
			if ( !allPlaylists && playlistController.isNull ){
				return "Either check all AllPlaylists or specify a playlistController";
			}

			return null;
		}

		protected override void OnExecute(){
			if (allPlaylists) {
				foreach (PlaylistController plC in PlaylistController.Instances) {
					MasterAudio.ResumePlaylist(plC.name);
				}
			} else {
				MasterAudio.ResumePlaylist(playlistController.value.name);
			}
			EndAction();
		}

	}
}

/*
 * A NodeCanvas action that tells MasterAudio to start the named playlist on the controller given
 * by its name, and then ends at once.
 */
namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DarkTonic.MasterAudio;

	[Icon("MasterAudio")]
	[Category("Third Party/MasterAudio/Playlist")]
	public class StartPlaylistByName : ActionTask
	{
		[RequiredField]
		public BBParameter<PlaylistController> playlistController;
		[RequiredField]
		public BBParameter<string> playlistName;

		protected override string info{
			get {return string.Format("Start Playlist {0} in {1}",playlistName,playlistController);}
		}

		protected override void OnExecute(){
			// Both values come from required fields, so no extra init check is made before they
			// are read here.
			MasterAudio.StartPlaylist(playlistController.value.name,playlistName.value);
			EndAction();
		}

	}
}

/*
 * A NodeCanvas action that asks MasterAudio to play the named clip in the playlist of the given
 * controller, passing the controller by name, and then ends at once.
 */
namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DarkTonic.MasterAudio;

	[Icon("MasterAudio")]
	[Category("Third Party/MasterAudio/Playlist")]
	public class PlayPlaylistClip : ActionTask
	{
		/// <summary>
		/// Both fields are required, so this task has no OnInit check of its own.
		/// </summary>
		[RequiredField]
		public BBParameter<PlaylistController> playlistController;
		[RequiredField]
		public BBParameter<string> clipName;

		protected override string info{
			get {return string.Format("Play Clip {0} in {1}",clipName,playlistController);}
		}

		protected override void OnExecute(){
			MasterAudio.TriggerPlaylistClip(playlistController.value.name,clipName.value);
			EndAction();
		}

	}
}

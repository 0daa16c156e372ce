/*
 * A NodeCanvas action that asks MasterAudio to fade one chosen playlist controller, or every entry
 * of PlaylistController.Instances, to a target volume over fadeTime seconds. The fade request is
 * sent once in OnExecute. The task then keeps running until its elapsed time covers the fade.
 */
namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DarkTonic.MasterAudio;

	[Category("Third Party/MasterAudio/Playlist")]
	[Icon("MasterAudio")]
	public class FadePlaylist : ActionTask
	{
		public bool allPlaylists;
		[ShowIf("allPlaylists",false)]
		public BBParameter<PlaylistController> playlistController;

		[SliderField(0,1)]
		public BBParameter<float> volume = 1f;
		[SliderField(0,1)]
		public BBParameter<float> fadeTime = 0.2f;

		protected override string info{
			get {return string.Format("Fade Playlist {0} to {1}",allPlaylists ? "All" : playlistController.ToString(),volume);}
		}

		protected override string OnInit(){
			if ( !allPlaylists && playlistController.isNull ){
				return "Either check all AllPlaylists or specify a playlistController";
			}

			return null;
		}

		protected override void OnExecute(){
			if (allPlaylists) {
				foreach (PlaylistController plC in PlaylistController.Instances) {
					MasterAudio.FadePlaylistToVolume(plC.name,volume.value,fadeTime.value);
				}
			} else {
				MasterAudio.FadePlaylistToVolume(playlistController.value.name,volume.value,fadeTime.value);
			}
		}

		protected override void OnUpdate(){
			// Ending only once fadeTime has passed keeps the node running for the whole fade, so
			// with 0.2 it stays Running until about 0.2 seconds have elapsed.
			if (elapsedTime >= fadeTime.value) {
				EndAction();
			}

		}

	}
}

/*
 * A NodeCanvas action that moves MasterAudio's playlist master volume toward a target, blending
 * from the level read at start over time seconds, one step per update.
 */
namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DarkTonic.MasterAudio;

	[Category("Third Party/MasterAudio")]
	[Icon("MasterAudio")]
	public class SetMasterPlaylistVolume : ActionTask
	{
		[SliderField(0,1)]
		public BBParameter<float> volume = 1f;
		[SliderField(0,1)]
		public BBParameter<float> time = 0.2f;
		/// <summary>
		/// Captured in OnExecute, so each run blends from the level it found rather than from an
		/// earlier target.
		/// </summary>
		private float original;

		protected override string info{
			get {return string.Format("Master Playlist Volume = {0}",volume);}
		}

		protected override void OnExecute(){	
			original = MasterAudio.PlaylistMasterVolume;
		}

		protected override void OnUpdate(){
			// The guard on time avoids dividing by zero, so a time of 0 sets the target on the
			// first update.
			MasterAudio.PlaylistMasterVolume = Mathf.Lerp(original,volume.value,time.value > 0 ? elapsedTime / time.value : 1);
			if (elapsedTime >= time.value) {
				EndAction();
			}
		}

	}
}

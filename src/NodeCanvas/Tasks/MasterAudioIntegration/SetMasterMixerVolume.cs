/*
 * A NodeCanvas action that moves MasterAudio's master volume from its level at start toward the
 * target over time seconds, updating it each frame until that time has elapsed.
 */
namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DarkTonic.MasterAudio;

	[Icon("MasterAudio")]
	[Category("Third Party/MasterAudio")]
	public class SetMasterMixerVolume : ActionTask
	{
		[SliderField(0,1)]
		public BBParameter<float> volume = 1f;
		[SliderField(0,1)]
		public BBParameter<float> time = 0.2f;
		private float original;

		protected override string info{
			get {return string.Format("Master Mixer Volume = {0}",volume);}
		}

		protected override void OnExecute(){	
			original = MasterAudio.MasterVolumeLevel;
		}

		protected override void OnUpdate(){
			// The blend factor is elapsed over time. With original 0.2, target 1, time 0.2 and
			// elapsed 0.1, this gives 0.6. A zero time jumps straight to the target.
			MasterAudio.MasterVolumeLevel = Mathf.Lerp(original,volume.value,time.value > 0 ? elapsedTime / time.value : 1);
			if (elapsedTime >= time.value) {
				EndAction();
			}
		}

	}
}

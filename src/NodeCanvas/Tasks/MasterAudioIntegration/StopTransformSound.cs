/*
 * A NodeCanvas action on a Transform agent that stops, through MasterAudio, either all sounds of
 * that Transform or only those of one chosen group, passed by the group's name, and then ends.
 */
namespace NodeCanvas.Tasks.MasterAudioIntegration
{
	using UnityEngine;
	using NodeCanvas.Framework;
	using ParadoxNotion.Design;
	using DarkTonic.MasterAudio;

	[Category("Third Party/MasterAudio")]
	[Icon("MasterAudio")]
	public class StopTransformSound : ActionTask<Transform>
	{
		public bool allGroups;
		public BBParameter<MasterAudioGroup> soundGroup;

		protected override string info{
			get {return string.Format("Stop Transform Sound {0}",allGroups ? "All" : soundGroup.ToString());}
		}

		protected override string OnInit(){
			// The group is required only while allGroups is off, since only that branch reads it.
			if ( !allGroups && soundGroup.isNull ){
				return "Either check all allGroups or specify a Group Name";
			}

			return null;
		}

		protected override void OnExecute(){	
			if ( allGroups ){
				MasterAudio.StopAllSoundsOfTransform(agent);
			} else {
				MasterAudio.StopSoundGroupOfTransform(agent,soundGroup.value.name);
			}
			EndAction();
		}

	}
}

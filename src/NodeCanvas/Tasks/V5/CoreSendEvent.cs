/*
 * Fires the Core GameKit custom event named by a blackboard string at the world origin, then
 * finishes at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;
using UnityEngine;

namespace NodeCanvas.Tasks.V5
{

	[Category("V5")]
	public class CoreSendEvent : ActionTask<Transform>
	{
		[BlackboardOnly]
		public BBParameter<string> eventString;

		protected override void OnExecute()
		{
			LevelSettings.FireCustomEvent(eventString.value, Vector3.zero);
			EndAction();
		}
	}
}

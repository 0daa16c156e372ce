/*
 * NodeCanvas action tasks that send the agent a Dock or StopFollowing message and end the action
 * in the same call, while any coroutine the message starts keeps running.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.SubFighter {

	[Category("SubFighter")]
	[Icon("SWS", true)]
	public class Dock : ActionTask {
		protected override void OnExecute() {
			agent.SendMessage("Dock");
			EndAction();
		}
	}

	[Category("SubFighter")]
	[Icon("SWS", true)]
	public class Disperse : ActionTask {
		protected override void OnExecute() {
			agent.SendMessage("StopFollowing");
			EndAction();
		}
	}
}

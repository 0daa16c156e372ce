/*
 * Sends ShowDeathPopup to the agent's GameObject, where StagePopupAdapter defines it, then ends
 * without waiting.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class ShowDeathPopup : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            agent.SendMessage("ShowDeathPopup");
            EndAction();
        }
    }
}

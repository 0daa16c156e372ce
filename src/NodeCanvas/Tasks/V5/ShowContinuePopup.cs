/*
 * Sends ShowContinuePopup to the agent's GameObject, so a component there, such as
 * StagePopupAdapter, must define that method.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class ShowContinuePopup : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            agent.SendMessage("ShowContinuePopup");
            EndAction();
        }
    }
}

/*
 * Sends ShowResultsPopup to the agent's GameObject, where StagePopupAdapter shows the results and
 * starts the success music.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class ShowResultsPopup : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            agent.SendMessage("ShowResultsPopup");
            EndAction();
        }
    }
}

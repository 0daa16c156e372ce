/*
 * Calls DestroyCenter on the scene's DestroyArea singleton and ends immediately; the agent is not
 * used.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class DestroyCenter : ActionTask<Transform>
	{
		protected override void OnExecute()
        {
            DestroyArea.Instance.DestroyCenter();
            EndAction();
        }
    }
}

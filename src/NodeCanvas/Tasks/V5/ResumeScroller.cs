/*
 * Resumes the Scroller singleton, undoing PauseScroller, and finishes in the same frame it starts.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class ResumeScroller : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            Scroller.Instance.Resume();
            EndAction();
        }
    }
}

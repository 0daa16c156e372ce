/*
 * Pauses the Scroller singleton and finishes at once; ResumeScroller is the matching task that
 * resumes it.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class PauseScroller : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            Scroller.Instance.Pause();
            EndAction();
        }
    }
}

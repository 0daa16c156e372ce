/*
 * Resets the Scroller singleton to the run number read from the required blackboard integer, then
 * ends at once.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using DarkTonic.CoreGameKit;
namespace NodeCanvas.Tasks.V5
{
    [Category("V5")]
    public class SetRunScroller : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<int> run;
        protected override void OnExecute()
        {
            Scroller.Instance.ResetRun(run.value);
            EndAction();
        }
    }
}

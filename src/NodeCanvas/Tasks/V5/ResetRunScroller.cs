/*
 * Calls the parameterless ResetRun on the Scroller singleton; SetRunScroller uses the overload
 * that takes a run number.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;
using DarkTonic.CoreGameKit;
namespace NodeCanvas.Tasks.V5
{
    [Category("V5")]
    public class ResetRunScroller : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            Scroller.Instance.ResetRun();
            EndAction();
        }
    }
}

/*
 * Starts the ProCamera2D enter transition and ends at once, without waiting for the transition
 * effect to finish.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using Com.LuisPedroFonseca.ProCamera2D;

namespace NodeCanvas.Tasks.V5Cinematic
{
	[Category("V5Cinematic")]
	public class FadeIn : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            ProCamera2DTransitionsFX.Instance.TransitionEnter();
            EndAction();
        }
    }
}

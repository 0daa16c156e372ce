/*
 * NodeCanvas action that activates the blackboard-bound cinematic GameObject and ends successfully
 * immediately. It is the counterpart of HideCinematic.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DG.Tweening;

namespace NodeCanvas.Tasks.MechaFighter
{
	[Category("Cinematic")]
	[Icon("SWS", true)]
	public class ShowCinematic : ActionTask
    {
        public BBParameter<GameObject> cinematic;

        protected override void OnExecute()
        {
            cinematic.value.SetActive(true);

            EndAction(true);
        }
	}
}

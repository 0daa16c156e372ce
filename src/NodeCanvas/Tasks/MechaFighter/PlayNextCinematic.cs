/*
 * NodeCanvas action that deactivates prevCinematic and then activates nextCinematic, skipping
 * either one when unset. It ends successfully at once. Its targets are plain fields, not
 * blackboard parameters.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DG.Tweening;

namespace NodeCanvas.Tasks.MechaFighter
{
	[Category("Cinematic")]
	[Icon("SWS", true)]
	public class PlayNextCinematic : ActionTask
    {
        public GameObject prevCinematic;

        public GameObject nextCinematic;

        protected override void OnExecute()
        {
            if (prevCinematic != null)
            {
                prevCinematic.SetActive(false);
            }

            if (nextCinematic != null)
            {
                nextCinematic.SetActive(true);
            }

            EndAction(true);
        }
	}
}

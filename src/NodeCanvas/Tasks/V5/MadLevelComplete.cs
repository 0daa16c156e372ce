/*
 * Marks the current Mad Level Manager level as completed in the player profile and saves the
 * profile, as StagePopupAdapter.SetLevelCompleted does.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class MadLevelComplete : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            MadLevelManager.MadLevelProfile.SetCompleted(MadLevelManager.MadLevel.currentLevelName, done: true);
            MadLevelManager.MadLevelProfile.Save();
            EndAction();
        }
    }
}

/*
 * Sets Core GameKit's LevelSettings.IsGameOver flag back to false, then finishes in the same
 * frame.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class RemoveGameOver : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            LevelSettings.IsGameOver = false;
            EndAction();
        }
    }
}

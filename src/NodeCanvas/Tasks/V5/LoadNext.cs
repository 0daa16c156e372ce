/*
 * Asks the SceneLoader singleton to load its next scene group, then ends as soon as the call
 * returns.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class LoadNext : ActionTask<Transform>
	{
		protected override void OnExecute()
        {          
            SceneLoader.Instance.LoadNextGroup();
            EndAction();
        }
    }
}

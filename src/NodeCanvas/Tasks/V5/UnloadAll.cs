/*
 * Calls SceneLoader.UnloadAll with the scene name from the required blackboard string;
 * StagePopupAdapter uses the overload that takes an integer instead.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class UnloadAll : ActionTask<Transform>
	{
        [RequiredField]
        public BBParameter<string> scenetoLoad;
		protected override void OnExecute()
        {
            SceneLoader.Instance.UnloadAll(scenetoLoad.value);
            EndAction();
        }
    }
}

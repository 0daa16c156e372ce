/*
 * Asks the SceneLoader singleton to unload the scene named in the required blackboard string, then
 * ends as soon as the call returns.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5Cinematic
{
	[Category("V5Cinematic")]
	public class UnloadScene : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<string> sceneName;

        protected override void OnExecute()
        {
            SceneLoader.Instance.Unload(sceneName.value);
            EndAction();
        }
    }
}

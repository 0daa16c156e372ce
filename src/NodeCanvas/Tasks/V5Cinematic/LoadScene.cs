/*
 * Asks the SceneLoader singleton to load the scene named in the required blackboard string;
 * UnloadScene is its counterpart.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5Cinematic
{
	[Category("V5Cinematic")]
	public class LoadScene : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<string> sceneName;

        protected override void OnExecute()
        {
            SceneLoader.Instance.Load(sceneName.value);
            EndAction();
        }
    }
}

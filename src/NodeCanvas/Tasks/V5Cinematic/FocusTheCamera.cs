/*
 * Calls FocusCamera on the CameraAdapter attached to the object spawned by the given boss spawner;
 * that object must carry the adapter itself, not a child.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;

namespace NodeCanvas.Tasks.V5Cinematic
{
	[Category("V5Cinematic")]
	public class FocusTheCamera : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<GameObject> bossSpawner;

        protected override void OnExecute()
        {
            var spawner = bossSpawner.value.GetComponent<PlayerSpawnerExtended>();
            var cameraAdapter = spawner._player.GetComponent<CameraAdapter>();
            cameraAdapter.FocusCamera();
            EndAction();
        }
    }
}

/*
 * Resets the boss through its CharacterSpawnerAdapter, passing the resetBehaviour value on, then
 * cycles the behaviour graph under the spawned object.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5Cinematic
{
    [Category("V5Cinematic")]
	public class RestartBoss : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<GameObject> bossSpawner;
        [RequiredField]
        public BBParameter<bool> resetBehaviour;

        protected override void OnExecute()
        {
            var bossData = bossSpawner.value.GetComponent<CharacterSpawnerAdapter>();
            bossData.ResetCharacter(resetBehaviour.value);

            var spawner = bossSpawner.value.GetComponent<PlayerSpawnerExtended>();

            var parent = spawner._player.transform;

            // Stopping and then starting restarts the graph from its beginning; the final pause
            // holds it there until EnableBoss calls StartBehaviour again.
            parent.GetComponentInChildren<GraphOwner>().StopBehaviour();
            parent.GetComponentInChildren<GraphOwner>().StartBehaviour();
            parent.GetComponentInChildren<GraphOwner>().PauseBehaviour();
            EndAction();
        }
	}
}

/*
 * Starts the death timer on the first Killable under the object spawned by the given boss spawner,
 * then ends at once without waiting for the timer.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;


namespace NodeCanvas.Tasks.V5Cinematic
{
	[Category("V5Cinematic")]
	public class KillTheBoss : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<GameObject> bossSpawner;

        protected override void OnExecute()
        {
            var spawner = bossSpawner.value.GetComponent<PlayerSpawnerExtended>();

            var boss = spawner._player.GetComponentInChildren<Killable>();

            boss.StartDeathTimer();

            EndAction();
        }
    }
}

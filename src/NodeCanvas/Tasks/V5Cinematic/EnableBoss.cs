/*
 * Brings the boss back after DisableBoss: resets the animator and melee controllers on the spawned
 * object's first child, switches on all its radars, restarts the behaviour graph and clears
 * invincibility.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5Cinematic
{
	[Category("V5Cinematic")]
	public class EnableBoss : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<GameObject> bossSpawner;

        protected override void OnExecute()
        {
            var spawner = bossSpawner.value.GetComponent<PlayerSpawnerExtended>();

            var parent = spawner._player.transform;

            var boss = parent.GetChild(0);

            boss.GetComponentInChildren<BossAnimatorController>().Reset();
            boss.GetComponentInChildren<MeleeController>().Reset();

            var radars = boss.GetComponentsInChildren<RadarManager>();
            for (int i = 0; i < radars.Length; i++)
            {
                radars[i].TurnAll(true);
            }

            parent.GetComponentInChildren<GraphOwner>().StartBehaviour();

            // This searches from the parent, not from the child as DisableBoss does, so it finds
            // the first Killable under the whole spawned object.
            parent.GetComponentInChildren<Killable>().isInvincible = false;

            EndAction();
        }
    }
}

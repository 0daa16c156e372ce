/*
 * Freezes the boss for a cinematic. On the object spawned by the given spawner, it stops DOTween
 * tweens and pauses the behaviour graph. On that object's first child, it stops melee and
 * animation and makes it invincible, so at least one child is required. EnableBoss undoes these
 * steps.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;
using DG.Tweening;

namespace NodeCanvas.Tasks.V5Cinematic
{
	[Category("V5Cinematic")]
	public class DisableBoss : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<GameObject> bossSpawner;

        protected override void OnExecute()
        {
            var spawner = bossSpawner.value.GetComponent<PlayerSpawnerExtended>();

            var parent = spawner._player.transform;

            parent.DOKill();
            parent.GetComponentInChildren<GraphOwner>().PauseBehaviour();

            var boss = parent.GetChild(0);

            boss.GetComponentInChildren<MeleeController>().Stop();
            boss.GetComponentInChildren<BossAnimatorController>().Stop();
            boss.GetComponentInChildren<Killable>().isInvincible = true;
            
            EndAction();
        }
    }
}

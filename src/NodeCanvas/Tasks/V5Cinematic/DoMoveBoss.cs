/*
 * No tween runs despite the name: the boss spawner is found by tag, and the object it spawned is
 * placed straight at the target's position within the same frame.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5Cinematic
{
	[Category("V5Cinematic")]
	public class DoMoveBoss : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<Transform> target;

        protected override void OnExecute()
        {
            var spawner = CharacterSpawnerAdapter.GetCharacterWithTag("BossSpawner");
            var boss = spawner.GetComponent<PlayerSpawnerExtended>()._player.transform;

            boss.transform.position = target.value.position;

            EndAction();
        }
    }
}

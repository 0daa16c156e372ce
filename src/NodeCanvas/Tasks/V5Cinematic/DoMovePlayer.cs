/*
 * Teleports the object spawned by the PlayerSpawner-tagged spawner to the target's position in one
 * step, with no tween, then resets the first MechaAnimationController found in its children.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5Cinematic
{
	[Category("V5Cinematic")]
	public class DoMovePlayer : ActionTask<Transform>
    {
        [RequiredField]
        public BBParameter<Transform> target;

        protected override void OnExecute()
        {
            var player = CharacterSpawnerAdapter.GetCharacterWithTag("PlayerSpawner");
            var fighter = player.GetComponent<PlayerSpawnerExtended>()._player.transform;
            fighter.transform.position = target.value.position;
            fighter.GetComponentInChildren<MechaAnimationController>().Reset();
            EndAction();
        }
    }
}

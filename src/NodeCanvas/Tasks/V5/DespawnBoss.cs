/*
 * Finds the character spawner tagged BossSpawner and despawns its character only if one is
 * currently spawned; the task ends either way, within one frame.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class DespawnBoss : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            CharacterSpawnerAdapter boss = CharacterSpawnerAdapter.GetCharacterWithTag("BossSpawner");
            if (boss.IsSpawned)
            {
                boss.Despawn();
            }
            EndAction();
        }
    }
}

/*
 * Spawns the character of the spawner tagged BossSpawner only when none is spawned yet, so a
 * second run does not call Spawn again; the task ends either way.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;
using UnityEngine.SceneManagement;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class SpawnBoss : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            CharacterSpawnerAdapter boss = CharacterSpawnerAdapter.GetCharacterWithTag("BossSpawner");
            if (!boss.IsSpawned)
            {
                boss.Spawn();
            }
            EndAction();
        }
    }
}

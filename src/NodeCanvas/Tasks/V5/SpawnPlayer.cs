/*
 * Spawns the character of the spawner tagged PlayerSpawner, calling Spawn without consulting
 * IsSpawned, and ends at once.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class SpawnPlayer : ActionTask<Transform>
	{
		protected override void OnExecute()
        {
            CharacterSpawnerAdapter player = CharacterSpawnerAdapter.GetCharacterWithTag("PlayerSpawner");
            player.Spawn();
            EndAction();
        }
    }
}

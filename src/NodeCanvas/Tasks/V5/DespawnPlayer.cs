/*
 * Despawns the character held by the spawner tagged PlayerSpawner and finishes in the same frame;
 * SpawnPlayer is its counterpart.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class DespawnPlayer : ActionTask<Transform>
	{
		protected override void OnExecute()
        {
            CharacterSpawnerAdapter player = CharacterSpawnerAdapter.GetCharacterWithTag("PlayerSpawner");
            player.Despawn();
            EndAction();
        }
	}
}

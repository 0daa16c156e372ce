/*
 * Despawns every prefab held by the Core GameKit pool manager, then finishes in the same frame.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
    [Category("V5")]
	public class DespawnAll : ActionTask<Transform>
    {
        protected override void OnExecute()
        {
            PoolBoss.DespawnAllPrefabs();
            EndAction();
        }
    }
}

/*
 * Condition that succeeds when the shared DataHolder's sfxSetting flag is false and fails when it
 * is true.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class SfxMuted : ConditionTask
    {
        protected override bool OnCheck()
        {
            if (!DataHolder.Instance.sfxSetting)
            {
                return true;
            }
            return false;
        }
    }
}

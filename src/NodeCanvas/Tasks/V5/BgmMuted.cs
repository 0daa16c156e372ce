/*
 * Condition that succeeds when the shared DataHolder's bgmSetting flag is false and fails when it
 * is true.
 */
using UnityEngine;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{
	[Category("V5")]
	public class BgmMuted : ConditionTask
    {
        protected override bool OnCheck()
        {
            if (!DataHolder.Instance.bgmSetting)
            {
                return true;
            }
            return false;
        }
    }
}

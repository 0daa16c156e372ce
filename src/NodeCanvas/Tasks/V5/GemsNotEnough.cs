/*
 * Exact opposite of GemsEnough: succeeds when the Gems world variable is below the next continue's
 * price.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{

	[Category("V5")]
	public class GemsNotEnough : ConditionTask
    {
        protected override bool OnCheck()
        {
            var wv = WorldVariableTracker.GetWorldVariable("Continues");
            // Same price rule: continues used plus one, at least 1; with 0 used, it costs 1.
            int cheapestContinue = Math.Max(1, wv.CurrentIntValue + 1);
            InGameWorldVariable wvGems = WorldVariableTracker.GetWorldVariable("Gems");

            if (wvGems.CurrentIntValue < cheapestContinue)
            {
                return true;
            }
            return false;
        }
    }
}

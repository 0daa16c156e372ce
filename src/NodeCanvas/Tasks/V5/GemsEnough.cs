/*
 * Succeeds when the Gems world variable can pay for the next continue, at the same price
 * StagePopupAdapter charges.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using System;
using DarkTonic.CoreGameKit;

namespace NodeCanvas.Tasks.V5
{

	[Category("V5")]
	public class GemsEnough : ConditionTask
    {
        protected override bool OnCheck()
        {
            var wv = WorldVariableTracker.GetWorldVariable("Continues");
            // The price is one more than the continues used, and at least 1: with 2 used, it costs
            // 3.
            int cheapestContinue = Math.Max(1, wv.CurrentIntValue + 1);
            InGameWorldVariable wvGems = WorldVariableTracker.GetWorldVariable("Gems");
            
            if (cheapestContinue <= wvGems.CurrentIntValue)
            {
                return true;
            }
            return false;
        }
    }
}

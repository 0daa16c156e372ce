/*
 * Lets a sector's exit hold end once no enemies remain: exit is allowed when the CurrentEnemies
 * world variable is absent or at or below zero.
 */
using UnityEngine;

public class EliminationExit : ExitCondition {
    public EliminationExit()
    {
    }

    public override bool CanExit
    {
        get
        {
            var currentEnemies = DarkTonic.CoreGameKit.WorldVariableTracker.GetWorldVariable("CurrentEnemies");
            if( currentEnemies == null )
                return true;

            return currentEnemies.CurrentIntValue <= 0;
        }
    }

    public override void StartEvaluating()
    {
    }
}

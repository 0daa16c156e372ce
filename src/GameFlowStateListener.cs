/*
 * Mirrors the game flow state machine into the IsPlaying world variable: entering a state named
 * Playing or Infinite sets it to 1, and leaving either one sets it to 0.
 */
using UnityEngine;
using NodeCanvas.StateMachines;
using DarkTonic.CoreGameKit;

public class GameFlowStateListener : MonoBehaviour {
    public GameFlowStateListener()
    {
    }

    public void OnStateEnter( IState state )
    {
        // Other states leave the variable unchanged on both enter and exit.
        if( state.name == "Playing" || state.name == "Infinite" )
        {
            var isPlayingWv = WorldVariableTracker.GetWorldVariable("IsPlaying");
            isPlayingWv.CurrentIntValue = 1;
        }
        else
        {
        }
    }

    public void OnStateExit( IState state )
    {
        if( state.name == "Playing" || state.name == "Infinite" )
        {
            var isPlayingWv = WorldVariableTracker.GetWorldVariable("IsPlaying");
            isPlayingWv.CurrentIntValue = 0;
        }
    }
}

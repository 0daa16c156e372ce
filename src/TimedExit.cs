using UnityEngine;

/// <summary>
/// Allows exit once seconds have passed since StartEvaluating.
/// </summary>
public class TimedExit : ExitCondition {
    public float seconds;

    private float startTime = float.MaxValue;

    public override bool CanExit
    {
        get
        {
            return Time.time - startTime >= seconds;
        }
    }

    public override void StartEvaluating()
    {
        startTime = Time.time;
    }
}

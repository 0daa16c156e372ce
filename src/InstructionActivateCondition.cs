/// <summary>
/// One instruction of InstructionAdapter: shown by id or when eventName fires, after delay, for duration.
/// </summary>
[System.Serializable]
public class InstructionActivateCondition
{
    public string instructionId;
    public string eventName;
    public string instruction;
    public float delay;
    public float duration;

    public bool IsTriggered;

    /// <summary>
    /// True while the instruction has not been shown yet.
    /// </summary>
    public bool IsSuccess
    {
        get
        {
            return !IsTriggered;
        }
    }
}

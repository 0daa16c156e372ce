using UnityEngine;

/// <summary>
/// The boss's melee attacks; Stop halts them for cinematics and Reset lets them run again.
/// </summary>
public class MeleeController : MonoBehaviour
{
    public void Stop()
    {
        StopAllCoroutines();
        enabled = false;
    }

    public void Reset()
    {
        enabled = true;
    }
}

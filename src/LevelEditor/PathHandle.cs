using UnityEngine;

/// <summary>
/// Editor-only child of a placed enemy, marked while Paths mode inspects the enemy's path.
/// </summary>
public class PathHandle : MonoBehaviour
{
    [SerializeField]
    private bool isInspected;

    public bool IsInspected
    {
        get
        {
            return isInspected;
        }
        set
        {
            isInspected = value;
        }
    }
}

using UnityEngine;

/// <summary>
/// Drives the mech's Animator; Reset puts it back in its first state so no earlier pose carries over.
/// </summary>
public class MechaAnimationController : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    public void Reset()
    {
        animator.Rebind();
    }
}

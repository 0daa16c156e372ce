using UnityEngine;

/// <summary>
/// Drives the boss's Animator; Stop freezes it for cinematics and Reset plays it again from its first state.
/// </summary>
public class BossAnimatorController : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    public void Stop()
    {
        animator.speed = 0;
    }

    public void Reset()
    {
        animator.Rebind();
        animator.speed = 1;
    }
}

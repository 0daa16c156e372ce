/*
 * Each frame, passes the turret's local z rotation, shifted by 180 degrees, to the animator's
 * "Angle" parameter.
 */
using UnityEngine;

public class TurretMovement : MonoBehaviour
{
    [SerializeField] public Transform target;
    [SerializeField] private Transform turret;
    [SerializeField] private Animator animator;

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // eulerAngles.z lies in 0 to 360, so Angle spans -180 to 180; for example, z = 90 gives
        // -90.
        animator.SetFloat("Angle", turret.localRotation.eulerAngles.z - 180);
    }
}

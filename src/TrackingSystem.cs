/*
 * Each frame, sets the Animator's Angle integer from the direction in which the target lies. The
 * offset to the target is taken in the target's own local axes. Atan2(x, y) then gives degrees
 * from local up toward local right, in the range -180 to 180.
 */
using UnityEngine;

public class TrackingSystem : MonoBehaviour 
{
    public GameObject m_target;
    private float m_lookAtRotation;
    
    private Vector3 m_lastKnownPosition = Vector3.zero;

    public Animator anim;

    public float speed = 3f;
    
    void Update() 
    {
        if (m_target)
        {
            Vector3 relative = m_target.transform.position - transform.position;
            // Because the offset uses the target's transform, rotating the target changes the
            // chosen angle even when neither object moves.
            relative = m_target.transform.InverseTransformDirection( relative );      
            

            // A target offset of (1, 0) gives 90, which sets Angle to 45, and an offset of (0, -1)
            // gives 180, which sets 270.
            m_lookAtRotation = Mathf.Atan2(relative.x, relative.y) *Mathf.Rad2Deg;

            if(m_lookAtRotation < -45 && m_lookAtRotation >= -90)
                anim.SetInteger("Angle", 135);
            
            if(m_lookAtRotation < -90 && m_lookAtRotation >= -135)
                anim.SetInteger("Angle", 225);

            if(m_lookAtRotation > 45 && m_lookAtRotation <= 90)
                anim.SetInteger("Angle", 45);
            
            if(m_lookAtRotation > 90 && m_lookAtRotation <= 135)
                anim.SetInteger("Angle", 315);

            if((m_lookAtRotation < -135 && m_lookAtRotation >= -180) || (m_lookAtRotation > 135 && m_lookAtRotation <= 180))
                anim.SetInteger("Angle", 270);
            
            // This covers -45 through 45 except exactly 0, which matches no branch, so Angle keeps
            // its previous value.
            if((m_lookAtRotation < 0 && m_lookAtRotation >= -45) || (m_lookAtRotation > 0 && m_lookAtRotation <= 45))
                anim.SetInteger("Angle", 90);
        }
    }
    
    public void SetTarget(GameObject target)
    {
        m_target = target;
    }
}

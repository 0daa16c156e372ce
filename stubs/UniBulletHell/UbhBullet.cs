// Stand-in for Uni Bullet Hell's UbhBullet: moves the bullet each frame at its angle (0 = up, 180 = down), or toward a homing target.
using System.Collections;
using UnityEngine;

public class UbhBullet : UbhMonoBehaviour
{
    public void Shot(float speed, float angle, Transform homingTarget)
    {
        StartCoroutine(MoveCoroutine(speed, angle, homingTarget));
    }

    IEnumerator MoveCoroutine(float speed, float angle, Transform homingTarget)
    {
        var direction = new Vector3(-Mathf.Sin(angle * Mathf.Deg2Rad), Mathf.Cos(angle * Mathf.Deg2Rad), 0f);
        while (true)
        {
            if (homingTarget != null)
            {
                direction = (homingTarget.position - transform.position).normalized;
            }
            transform.position += direction * speed * Time.deltaTime;
            yield return null;
        }
    }
}

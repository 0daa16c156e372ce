// Stand-in for Uni Bullet Hell's shot classes: Shot() spawns bullets from the prefab at the shot's position (linear/homing one by one,
// random and n-way at once; the sine-wave shot fires a straight fan).
using System.Collections;
using UnityEngine;

/// <summary>
/// Each bullet is a fresh Instantiate of the prefab, whereas Uni Bullet Hell takes bullets from its
/// object pool.
/// </summary>
public abstract class UbhBaseShot : UbhMonoBehaviour
{
    public GameObject _BulletPrefab;
    public int _BulletNum = 10;
    public float _BulletSpeed = 2f;

    public abstract void Shot();

    protected bool CanShot()
    {
        if (_BulletNum > 0 && _BulletSpeed > 0f && _BulletPrefab != null)
        {
            return true;
        }
        Debug.LogWarning("Cannot shot because BulletNum or BulletSpeed or BulletPrefab is not set.");
        return false;
    }

    protected void ShotBullet(float angle, Transform homingTarget = null)
    {
        GameObject go = Instantiate(_BulletPrefab, transform.position, Quaternion.identity);
        UbhBullet bullet = go.GetComponent<UbhBullet>();
        if (bullet == null)
        {
            bullet = go.AddComponent<UbhBullet>();
        }
        bullet.Shot(_BulletSpeed, angle, homingTarget);
    }
}

public class UbhLinearShot : UbhBaseShot
{
    public float _Angle = 180f;
    public float _BetweenDelay = 0.1f;

    public override void Shot()
    {
        if (CanShot())
        {
            StartCoroutine(ShotCoroutine());
        }
    }

    IEnumerator ShotCoroutine()
    {
        for (int i = 0; i < _BulletNum; i++)
        {
            ShotBullet(_Angle);
            yield return new WaitForSeconds(_BetweenDelay);
        }
    }
}

public class UbhLinearLockOnShot : UbhLinearShot
{
    public Transform _TargetTransform;

    public override void Shot()
    {
        if (_TargetTransform != null)
        {
            Vector3 d = _TargetTransform.position - transform.position;
            _Angle = -Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg;
        }
        base.Shot();
    }
}

public class UbhRandomShot : UbhBaseShot
{
    public float _RandomCenterAngle = 180f;
    public float _RandomRangeSize = 360f;

    public override void Shot()
    {
        if (CanShot())
        {
            for (int i = 0; i < _BulletNum; i++)
            {
                ShotBullet(_RandomCenterAngle + Random.Range(-_RandomRangeSize / 2f, _RandomRangeSize / 2f));
            }
        }
    }
}

/// <summary>
/// Fires a straight fan with no sine-wave motion, unlike the library's shot of this name, whose
/// bullets weave.
/// </summary>
public class UbhSinWaveBulletNwayShot : UbhBaseShot
{
    public float _CenterAngle = 180f;
    public float _BetweenAngle = 10f;

    public override void Shot()
    {
        if (CanShot())
        {
            for (int i = 0; i < _BulletNum; i++)
            {
                ShotBullet(_CenterAngle + (i - (_BulletNum - 1) / 2f) * _BetweenAngle);
            }
        }
    }
}

public class UbhHomingShot : UbhBaseShot
{
    public Transform _TargetTransform;
    public float _BetweenDelay = 0.1f;

    public override void Shot()
    {
        if (CanShot())
        {
            StartCoroutine(ShotCoroutine());
        }
    }

    IEnumerator ShotCoroutine()
    {
        for (int i = 0; i < _BulletNum; i++)
        {
            ShotBullet(180f, _TargetTransform);
            yield return new WaitForSeconds(_BetweenDelay);
        }
    }
}

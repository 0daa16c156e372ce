// Stand-in for Uni Bullet Hell's UbhShotCtrl: while the shot routine runs, fires each shot of the list in turn, waiting its after-delay, looping.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UbhShotCtrl : UbhMonoBehaviour
{
    [Serializable]
    public class ShotInfo
    {
        public UbhBaseShot _ShotObj;
        public float _AfterDelay;
    }

    public List<ShotInfo> _ShotList = new List<ShotInfo>();

    public bool shooting { get; private set; }

    public void StartShotRoutine()
    {
        StartCoroutine(ShotCoroutine());
    }

    public void StopShotRoutine()
    {
        StopAllCoroutines();
        shooting = false;
    }

    IEnumerator ShotCoroutine()
    {
        if (_ShotList.Count == 0 || shooting)
        {
            yield break;
        }
        shooting = true;
        while (true)
        {
            foreach (ShotInfo info in _ShotList)
            {
                info._ShotObj.Shot();
                yield return new WaitForSeconds(info._AfterDelay);
            }
        }
    }
}

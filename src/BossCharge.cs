/*
 * On each fire event from the EventFireController, the object tweens to the first target over one
 * second and then tweens back to where it stood when that event came in.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using UnityEngine;

public class BossCharge : MonoBehaviour
{
    private Target target;
    private Vector3 prevPosition;
    public Ease chargeEase;

	// Use this for initialization
	void Start ()
    {
        GetComponent<EventFireController>().AddOnFireDelegate(OnFire);
	}

    void OnFire(List<Target> targets)
    {
        // A charge that is still running is stopped first, so its return step never starts.
        StopCoroutine("Charge");
        target = targets[0];
        prevPosition = transform.position;
        StartCoroutine("Charge");
    }

    IEnumerator Charge()
    {
        transform.DOMove(target.transform.position, 1f).SetEase(chargeEase);
        yield return new WaitForSeconds(1f);
        // The return tween starts once the one-second charge tween has ended.
        transform.DOMove(prevPosition, 1f);
    }
}

/*
 * On each enable, records the position of alden and starts two one-second coroutines. Only the
 * second coroutine has a visible effect: it turns bigCollider back on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Elnovex;

public class GoodPopupEndScreen : GoodPopupWindow 
{
	public GameObject bigCollider;
	public GameObject alden;
	public GameObject[] taskList;
	public float aldenMoveTime = 1.0f;
	public float aldenMoveToMaineTime = 2.0f;
	public bool isMoveToNextPosDone;
	Vector3 currentPos;
	int prevPos;		

	void OnEnable() 
	{
		// The collider starts hidden each time the screen is enabled, and shows again after a second.
		bigCollider.SetActive(false);
		currentPos = alden.transform.position;
		StartCoroutine(OnAldenMoved());
		StartCoroutine(DisableBigCollider());
	}

	void Update () 
	{		
	}

	IEnumerator OnAldenMoved()
	{
		yield return new WaitForSeconds(1.0f);
		
		StopCoroutine(OnAldenMoved());
	}	

	IEnumerator DisableBigCollider()
	{
		yield return new WaitForSeconds(1.0f);
		// If the object is deactivated within that second, the coroutine stops and the collider
		// stays hidden until the next enable.
		bigCollider.SetActive(true);
	}
}

/*
 * Turns a spawned bullet into a homing projectile. Once armed, it listens to an
 * EventFireController and, on each fire event, tweens toward the first target with a random
 * offset, then flies toward a point high above. Arming happens at spawn, or after enabledDelay
 * seconds counted by a private clock that Update ticks and whose timeout subscribes the handler.
 * Despawning unsubscribes and kills tweens, so a respawned instance keeps no old handler or tween.
 */
using UnityEngine;
using Gamelogic;
using DarkTonic.MasterAudio;
using DG.Tweening;
using System.Collections.Generic;
using PathologicalGames;

public class PerimeterHoming : MonoBehaviour, IClockListener {

	#region Properties
	[SerializeField]
	private Ease ease;
	[SerializeField]
	private EventFireController fire;
	[SerializeField]
	private float speed;
	private Gamelogic.Clock clock;
	[SerializeField]
	private float enabledDelay;
	[SerializeField]
	private float dumbness;

	#endregion

	#region Initialization

	void Awake(){
		clock = new Gamelogic.Clock();
		clock.AddClockListener(this);
	}

	// Use this for initialization
	void Start () {
	
	}

	#endregion

	#region Updates

	// Update is called once per frame
	void Update () {
		clock.Update ();
	}

	#endregion



	void OnEnable(){
	}

	void OnSpawned(){
		// A zero delay arms at once; any other value resets the clock to that delay, and OnTimeOut
		// arms later.
		if (enabledDelay != 0) {
			clock.Reset (enabledDelay);
			clock.Unpause ();
		} else {
			fire.AddOnFireDelegate (OnFire);
		}
	}

	void OnDespawned(){
		fire.RemoveOnFireDelegate(OnFire);
		transform.DOKill (false);
	}

	/// <summary>
	/// Kills the running tween and stops the bullet's own coroutines so that only this tween moves
	/// it; targets must hold at least one entry. Speed-based tweens read speed as units per second.
	/// Example: with dumbness 2 and a target at (5, 3, 0), the destination has x from 5 to 7 and y
	/// from 3 to 5, never below the target.
	/// </summary>
	void OnFire(List<Target> targets){
		transform.DOKill (false);
		var bullet = transform.GetComponent<UbhBullet>();
		if (bullet != null) {
			bullet.StopAllCoroutines ();
		}

		(transform.DOMove (new Vector3 (Random.Range(0,dumbness) + targets [0].transform.position.x, Random.Range(0,dumbness)+targets [0].transform.position.y, targets [0].transform.position.z), speed, false)
		 	.SetSpeedBased ()).SetEase (ease).OnComplete(OnCompleteTween);
	}

	/// <summary>
	/// After reaching the target, the bullet heads for world point (0, 100, 0) at the same speed.
	/// </summary>
	void OnCompleteTween(){
		(transform.DOMove (Vector3.up * 100, speed, false).SetSpeedBased ()).SetEase (ease);
	}

	#region IClockListener implementation

	public void OnSecondsChanged (int seconds)
	{
	}

	public void OnTimeOut ()
	{
		fire.AddOnFireDelegate (OnFire);
	}

	#endregion
}

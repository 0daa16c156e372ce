/*
 * Destroys its GameObject once its particle system, child systems included, has no live particles
 * left. The check runs once a second from the time the component is enabled.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ParticleSystem))]
public class UbhAutoDespawnParticle : UbhMonoBehaviour {

	void OnEnable() {
		StartCoroutine(CheckIfAliveCoroutine());
	}

	IEnumerator CheckIfAliveCoroutine() {
		ParticleSystem particleSys = GetComponent<ParticleSystem>();

		while (true) {
			yield return new WaitForSeconds(1.0f);
			if( particleSys.IsAlive(true) == false ) {
				Destroy(gameObject);
			}
		}
	}
}

using UnityEngine;

public class EnemyBulletLayer : MonoBehaviour {

	public TrailRenderer trail;

	// Use this for initialization
	void Start () {
		// Enemy trails draw in "Enemy Weapon" at order -1, behind order-0 renderers in that layer.
		trail.sortingLayerName = "Enemy Weapon";
		trail.sortingOrder = -1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

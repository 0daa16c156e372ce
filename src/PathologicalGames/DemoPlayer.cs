/*
 * Keeps a life total that changes when the Targetable on the same GameObject is hit, and draws it
 * on screen.
 */
using UnityEngine;

namespace PathologicalGames {
[RequireComponent(typeof(Targetable))]
public class DemoPlayer : MonoBehaviour {
    public int life = 100;
    public ParticleSystem explosion;

    protected bool isDead;

    protected void Awake() {
        var targetable = this.GetComponent<Targetable>();
        targetable.AddOnHitDelegate(this.OnHit);
    }

        protected void OnHit(EventInfoList infoList, Target target) {
        if (isDead)
            return;

        // Each "Life" entry adds its value and each "Damage" entry subtracts it, cut down to an
        // int; other names are ignored. Example: 100 life hit with Damage 30 and Life 5 ends at
        // 75.
        foreach (var eventInfo in infoList) {
            switch (eventInfo.name) {
                case "Life":
                    life += (int) eventInfo.value;
                    break;
                case "Damage":
                    life -= (int) eventInfo.value;
                    break;
            }
        }

        // When life reaches zero or below, an explosion spawns and the object is turned off.
        // isDead makes any later hit do nothing.
        if (life <= 0) {
            this.isDead = true;
            Instantiate(explosion.gameObject, transform.position, transform.rotation);
            this.gameObject.SetActive(false);
        }
    }

    protected void OnGUI() {
        GUI.Label(new Rect(10, 10, 100, 20), "LIFE: " + life);
    }
}
}

/*
 * Each frame, scales the object to 2.1 times the tracker's range, with y cut to a fifth, and fades
 * its tint alpha from 0.7 toward 0 as range.x nears the trigger's endRange.x.
 */
using UnityEngine;
using PathologicalGames;

namespace PathologicalGames {
[RequireComponent(typeof(EventTrigger))]
public class GrowWithShockwave : MonoBehaviour {
    public EventTrigger eventTrigger;

    private void Update() {
        var scale = (((AreaTargetTracker)this.eventTrigger).range * 2.1f);
        scale.y *= 0.2f;
        transform.localScale = scale;

        var color = GetComponent<Renderer>().material.GetColor("_TintColor");
        // Example: when range.x is half of endRange.x, alpha is 0.35.
        color.a = Mathf.Lerp(0.7f, 0, (((AreaTargetTracker)this.eventTrigger).range.x / this.eventTrigger.endRange.x));
        GetComponent<Renderer>().material.SetColor("_TintColor", color);
    }
}
}

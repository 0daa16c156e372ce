// Stand-in for DOTween's Tween and Tweener: a change over time (linear; the ease is only recorded), advanced each frame by the hidden runner.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease
    {
        Unset,
        Linear,
    }

    public class Tween
    {
        internal object target;
        internal string id;
        internal float duration;
        internal float delay;
        internal float elapsed;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool autoKill = true;
        internal bool killed;
        internal bool speedBased;
        internal bool started;
        internal Ease ease;
        internal TweenCallback onComplete;

        internal Tween()
        {
            DOTweenRunner.Add(this);
        }

        internal virtual void Startup()
        {
        }

        internal virtual void Apply(float t)
        {
        }

        internal void Advance(float dt)
        {
            elapsed += dt;
            if (elapsed < delay)
            {
                return;
            }
            if (!started)
            {
                started = true;
                Startup();
            }
            // t is the plain fraction of the duration spent after the delay, and it goes to Apply
            // unchanged whatever ease was set. DOTween instead maps it through the ease curve,
            // which is OutQuad when none is set, so eased moves run at an even speed here.
            float t = duration > 0f ? Mathf.Min(1f, (elapsed - delay) / duration) : 1f;
            Apply(t);
            if (t >= 1f)
            {
                Finish();
            }
        }

        private void Finish()
        {
            isComplete = true;
            isPlaying = false;
            onComplete?.Invoke();
            killed |= autoKill;
        }

        internal bool Play()
        {
            if (isPlaying || isComplete)
            {
                return false;
            }
            isPlaying = true;
            return true;
        }

        internal bool Pause()
        {
            if (!isPlaying)
            {
                return false;
            }
            isPlaying = false;
            return true;
        }

        internal bool Rewind()
        {
            if (started)
            {
                Apply(0f);
            }
            elapsed = 0f;
            isPlaying = false;
            isComplete = false;
            return true;
        }

        internal bool Kill(bool complete)
        {
            if (complete && !isComplete)
            {
                if (!started)
                {
                    Startup();
                }
                Apply(1f);
                Finish();
            }
            killed = true;
            isPlaying = false;
            return true;
        }
    }

    public class Tweener : Tween
    {
        private readonly Func<Vector3> getter;
        private readonly Action<Vector3> setter;
        private readonly Vector3 endValue;
        private readonly Vector3 axes;
        private readonly bool snapping;
        private Vector3 from;
        private Vector3 to;

        internal Tweener(object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, Vector3 axes, float duration, bool snapping)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.axes = axes;
            this.duration = duration;
            this.snapping = snapping;
        }

        // The start is taken when the tween first runs; speed-based tweens turn their speed into a duration then.
        internal override void Startup()
        {
            from = getter();
            to = from + Vector3.Scale(axes, endValue - from);
            if (speedBased)
            {
                duration = (to - from).magnitude / duration;
            }
        }

        internal override void Apply(float t)
        {
            Vector3 v = Vector3.Lerp(from, to, t);
            if (snapping)
            {
                v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
            }
            Vector3 current = getter();
            setter(current + Vector3.Scale(axes, v - current));
        }
    }
}

// Stand-in for DOTween's shortcut and settings extensions: DOMove/DOMoveY make tweens on a Transform; DOKill/DOPause/DOPlay act on a target's tweens.
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, Vector3.one, duration, snapping);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return new Tweener(target, () => target.position, v => target.position = v, new Vector3(0f, endValue, 0f), Vector3.up, duration, snapping);
        }

        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTweenRunner.Filter(target, null, t => t.Kill(complete));
        }

        public static int DOPause(this Component target)
        {
            return DOTweenRunner.Filter(target, null, t => t.Pause());
        }

        public static int DOPlay(this Component target)
        {
            return DOTweenRunner.Filter(target, null, t => t.Play());
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            // Stored only: motion here is always linear, while DOTween defaults to OutQuad.
            t.ease = ease;
            return t;
        }

        public static T SetSpeedBased<T>(this T t) where T : Tween
        {
            t.speedBased = true;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

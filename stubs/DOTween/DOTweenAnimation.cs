// Stand-in for DOTween Pro's DOTweenAnimation: a tween on its GameObject that runs for duration (after delay) when played, then invokes onComplete.
// Like real ones set to no auto-play and no auto-kill: it waits to be played and can be rewound and replayed.
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public class DOTweenAnimation : MonoBehaviour
    {
        public string id = "";
        public float duration = 1f;
        public float delay;
        public UnityEvent onComplete = new UnityEvent();
        private Tween tween;

        void Awake()
        {
            tween = new Tween { target = gameObject, id = id, duration = duration, delay = delay, isPlaying = false, autoKill = false };
            tween.onComplete = () => onComplete.Invoke();
        }

        void OnDestroy()
        {
            tween?.Kill(false);
        }

        // As in DOTween Pro, these act on every DOTweenAnimation of the GameObject (DOPlayById on those with that id).
        public void DOPlay()
        {
            DOTweenRunner.Filter(gameObject, null, t => t.Play());
        }

        public void DOPlayById(string id)
        {
            DOTweenRunner.Filter(gameObject, id, t => t.Play());
        }

        public void DORewind()
        {
            DOTweenRunner.Filter(gameObject, null, t => t.Rewind());
        }

        public void DOPause()
        {
            DOTweenRunner.Filter(gameObject, null, t => t.Pause());
        }
    }
}

// Stand-in for DOTween's hidden [DOTween] object: keeps the live tweens and advances the playing ones by Time.deltaTime each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    internal class DOTweenRunner : MonoBehaviour
    {
        private static DOTweenRunner instance;
        private readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenRunner>();
            }
            instance.tweens.Add(tween);
        }

        // Runs op on the live tweens of target (and id, when given); returns how many it changed.
        internal static int Filter(object target, string id, Func<Tween, bool> op)
        {
            if (instance == null)
            {
                return 0;
            }
            return instance.tweens.FindAll(t => !t.killed && t.target == target && (id == null || t.id == id)).Count(op);
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.isPlaying && !tween.killed)
                {
                    tween.Advance(Time.deltaTime);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}

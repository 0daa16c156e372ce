// Stand-in for ProCamera2D's ProCamera2DTransitionsFX: no drawing; an enter/exit transition lasts its duration, then raises its Ended event.
using System;
using System.Collections;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    /// <summary>
    /// Nothing is drawn, unlike ProCamera2D's effect; each transition only waits its duration, then
    /// raises the matching Ended event.
    /// </summary>
    public class ProCamera2DTransitionsFX : MonoBehaviour
    {
        static ProCamera2DTransitionsFX instance;

        public float DurationEnter = 0.5f;
        public float DurationExit = 0.5f;
        public Action OnTransitionEnterEnded;
        public Action OnTransitionExitEnded;

        public static ProCamera2DTransitionsFX Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<ProCamera2DTransitionsFX>();
                }
                return instance;
            }
        }

        public void TransitionEnter()
        {
            StopAllCoroutines();
            StartCoroutine(Transition(DurationEnter, () => OnTransitionEnterEnded?.Invoke()));
        }

        public void TransitionExit()
        {
            StopAllCoroutines();
            StartCoroutine(Transition(DurationExit, () => OnTransitionExitEnded?.Invoke()));
        }

        IEnumerator Transition(float duration, Action ended)
        {
            yield return new WaitForSeconds(duration);
            ended();
        }
    }
}

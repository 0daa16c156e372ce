// Stand-in for Gamelogic Extensions' Clock and IClockListener: counts down by Time.deltaTime on each Update while unpaused,
// telling its listeners when the whole seconds (rounded up) change and when the time is out.
using System.Collections.Generic;
using UnityEngine;

namespace Gamelogic
{
    public interface IClockListener
    {
        void OnSecondsChanged(int seconds);
        void OnTimeOut();
    }

    public class Clock
    {
        private readonly List<IClockListener> listeners = new List<IClockListener>();
        private float time;
        private bool isPaused = true;
        private bool isDone;

        public int TimeInSeconds { get; private set; }

        public void AddClockListener(IClockListener listener)
        {
            listeners.Add(listener);
        }

        public void Reset(float startTime)
        {
            time = startTime;
            isDone = false;
            CheckSeconds();
        }

        public void Unpause()
        {
            isPaused = false;
        }

        public void Update()
        {
            if (isPaused || isDone)
            {
                return;
            }
            time -= Time.deltaTime;
            CheckSeconds();
            if (time <= 0)
            {
                time = 0;
                isDone = true;
                foreach (IClockListener listener in listeners.ToArray())
                {
                    listener.OnTimeOut();
                }
            }
        }

        private void CheckSeconds()
        {
            int seconds = Mathf.CeilToInt(time);
            if (seconds != TimeInSeconds)
            {
                TimeInSeconds = seconds;
                foreach (IClockListener listener in listeners.ToArray())
                {
                    listener.OnSecondsChanged(seconds);
                }
            }
        }
    }
}

// Stand-in for Core GameKit's LevelSettings and ICgkEventReceiver: custom events reach the registered receivers that subscribe to them.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.CoreGameKit
{
    public interface ICgkEventReceiver
    {
        void CheckForIllegalCustomEvents();
        void ReceiveEvent(string customEventName, Vector3 eventOrigin);
        bool SubscribesToEvent(string customEventName);
        void RegisterReceiver();
        void UnregisterReceiver();
    }

    public class LevelSettings : MonoBehaviour
    {
        private static readonly List<ICgkEventReceiver> receivers = new List<ICgkEventReceiver>();

        static LevelSettings()
        {
            Host.Resetting += () =>
            {
                receivers.Clear();
                Instance = null;
                IsGameOver = false;
            };
        }

        public static LevelSettings Instance { get; private set; }

        public static bool IsGameOver { get; set; }

        private void Awake()
        {
            Instance = this;
            IsGameOver = false;
        }

        private void OnDestroy()
        {
            if (Instance == this)
            {
                Instance = null;
            }
        }

        public static void AddCustomEventReceiver(ICgkEventReceiver receiver, Transform receiverTrans)
        {
            // This stub does not keep receiverTrans. In Core GameKit the receiver's transform is
            // stored with it and used by the event's receive mode, for example to compare distance
            // to the event origin.
            if (!receivers.Contains(receiver))
            {
                receivers.Add(receiver);
            }
        }

        public static void RemoveCustomEventReceiver(ICgkEventReceiver receiver)
        {
            receivers.Remove(receiver);
        }

        public static void FireCustomEvent(string customEventName, Vector3 eventOrigin)
        {
            // A receiver may (un)register others while handling the event, so walk a copy.
            foreach (var receiver in receivers.ToArray())
            {
                if (receivers.Contains(receiver) && receiver.SubscribesToEvent(customEventName))
                {
                    receiver.ReceiveEvent(customEventName, eventOrigin);
                }
            }
        }
    }
}

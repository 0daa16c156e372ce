// Stand-in for Unity's Input, KeyCode, Screen and SystemInfo: the host sets keys, mouse and screen size.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27,
        Q = 113,
        LeftShift = 304,
        Mouse0 = 323
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static Vector3 mousePosition;

        static Input()
        {
            Host.Resetting += () =>
            {
                held.Clear();
                ResetFrame();
                mousePosition = Vector3.zero;
            };
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return down.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return up.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down.Contains(KeyCode.Mouse0 + button);
        }

        // Host side: a press counts as "down" and a release as "up" until ResetFrame, called at the end of each frame.
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (pressed ? held.Add(key) : held.Remove(key))
            {
                (pressed ? down : up).Add(key);
            }
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            SetKey(KeyCode.Mouse0 + button, pressed);
        }

        public static void ResetFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Assignable fields with a fixed default here; Unity's Screen.width and height are
        /// read-only and report the current window size.
        /// </summary>
        public static int width = 720, height = 1280;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get; } =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
    }
}

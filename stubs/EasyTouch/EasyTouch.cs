// Stand-in for EasyTouch's EasyTouch: keeps whether touch input is on (read back with GetEnabled; on again after Host.Reset).
using UnityEngine;

public static class EasyTouch
{
    private static bool enable = true;

    static EasyTouch()
    {
        Host.Resetting += () => enable = true;
    }

    public static void SetEnabled(bool enable)
    {
        EasyTouch.enable = enable;
    }

    public static bool GetEnabled()
    {
        return enable;
    }
}

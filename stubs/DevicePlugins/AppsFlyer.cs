// Stand-in for the AppsFlyer plug-in: nothing is sent; each set-up or tracking call is recorded in calls (cleared on
// Host.Reset) and logged.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    public static readonly List<string> calls = new List<string>();

    static AppsFlyer()
    {
        Host.Resetting += calls.Clear;
    }

    public static void setAppsFlyerKey(string key)
    {
        Record("setAppsFlyerKey " + key);
    }

    public static void setAppID(string appId)
    {
        Record("setAppID " + appId);
    }

    public static void setIsDebug(bool shouldEnable)
    {
        Record("setIsDebug " + shouldEnable);
    }

    public static void createValidateInAppListener(string callbackObject, string callbackMethod, string callbackFailedMethod)
    {
        Record("createValidateInAppListener " + callbackObject + "." + callbackMethod + "/" + callbackFailedMethod);
    }

    public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod)
    {
        Record("loadConversionData " + callbackObject + "." + callbackMethod + "/" + callbackFailedMethod);
    }

    public static void trackAppLaunch()
    {
        Record("trackAppLaunch");
    }

    private static void Record(string call)
    {
        calls.Add(call);
        Debug.Log("AppsFlyer." + call);
    }
}

// Stand-in for Android Native's AndroidGoogleAnalytics: nothing is sent; records and logs the tracking calls.
using System.Collections.Generic;
using UnityEngine;

public class AndroidGoogleAnalytics : SA_Singleton<AndroidGoogleAnalytics>
{
    public bool isTracking;
    public bool advertisingIdCollection;
    public List<string> views = new List<string>();
    public List<string> events = new List<string>();

    public void StartTracking()
    {
        isTracking = true;
        Debug.Log("Google Analytics: tracking started");
    }

    public void EnableAdvertisingIdCollection(bool enable)
    {
        advertisingIdCollection = enable;
        Debug.Log("Google Analytics: advertising id collection " + enable);
    }

    public void SendView(string screenName)
    {
        views.Add(screenName);
        Debug.Log("Google Analytics view: " + screenName);
    }

    // Kept as "category/action/label/value".
    public void SendEvent(string category, string action, string label, long value = 0)
    {
        string sent = category + "/" + action + "/" + label + "/" + value;
        events.Add(sent);
        Debug.Log("Google Analytics event: " + sent);
    }
}

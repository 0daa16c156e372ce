// Stand-in for Android Native's AndroidMessage: a one-button native dialog, logged and left open on its GameObject until a
// host answers it with onPopUpCallBack (as the device would), which calls OnComplete and closes it.
using System;
using UnityEngine;

public class AndroidMessage : MonoBehaviour
{
    public string title;
    public string message;
    public Action OnComplete = delegate { };

    public static AndroidMessage Create(string title, string message)
    {
        AndroidMessage popup = new GameObject("AndroidPopUp").AddComponent<AndroidMessage>();
        popup.title = title;
        popup.message = message;
        Debug.Log("AndroidMessage: " + title + " - " + message);
        return popup;
    }

    public void onPopUpCallBack(string buttonIndex)
    {
        OnComplete();
        Destroy(gameObject);
    }
}

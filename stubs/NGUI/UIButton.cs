// Stand-in for NGUI's UIButton: the OnClick message (as NGUI's UICamera sends it) runs the onClick delegates while the button is enabled.
using System.Collections.Generic;
using UnityEngine;

public class UIButton : MonoBehaviour
{
    public static UIButton current;
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string normalSprite;
    public bool pixelSnap;
    private bool mEnabled = true;

    public bool isEnabled
    {
        get { return enabled && mEnabled; }
        set { mEnabled = value; }
    }

    void OnClick()
    {
        if (current != null || !isEnabled)
        {
            return;
        }
        current = this;
        try
        {
            EventDelegate.Execute(onClick);
        }
        finally
        {
            current = null;
        }
    }
}

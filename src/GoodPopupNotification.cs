using UnityEngine;
using DG.Tweening;

//! Popup for displaying a timed notification.
public class GoodPopupNotification : GoodPopupTimed
{
    public UISprite icon;

    /// <summary>
    /// Write only; assumes icon is assigned.
    /// </summary>
    public string IconSpriteName
    {
        set { icon.spriteName = value; }
    }
}

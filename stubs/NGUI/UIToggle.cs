// Stand-in for NGUI's UIToggle: setting value runs onChange; in a group (group != 0) switching one on switches the others off.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> list = new List<UIToggle>();
    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private bool mIsActive;
    [System.NonSerialized] private bool mAwake;

    static UIToggle()
    {
        Host.Resetting += list.Clear;
    }

    public bool value
    {
        get { return mAwake ? mIsActive : startsActive; }
        set
        {
            // As in NGUI, a value set before the toggle wakes only sets startsActive, and a grouped toggle is only
            // turned off by another one of its group.
            if (!mAwake)
            {
                startsActive = value;
            }
            else if (group == 0 || value)
            {
                Set(value);
            }
        }
    }

    public static UIToggle GetActiveToggle(int group)
    {
        return list.Find(t => t.group == group && t.mIsActive);
    }

    private void Set(bool state)
    {
        if (mIsActive == state)
        {
            return;
        }
        if (state && group != 0)
        {
            foreach (UIToggle other in list.ToArray())
            {
                if (other != this && other.group == group)
                {
                    other.Set(false);
                }
            }
        }
        mIsActive = state;
        EventDelegate.Execute(onChange);
    }

    void Awake()
    {
        mAwake = true;
        mIsActive = startsActive;
    }

    void OnEnable()
    {
        list.Add(this);
    }

    void OnDisable()
    {
        list.Remove(this);
    }

    void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }
}

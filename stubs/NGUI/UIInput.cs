// Stand-in for NGUI's UIInput: setting value (typing) runs onChange and shows the text, or defaultText when empty, on its label.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private string mValue = "";
    private string mDefaultText = "";

    public string value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            UpdateLabel();
            EventDelegate.Execute(onChange);
        }
    }

    public string defaultText
    {
        get { return mDefaultText; }
        set
        {
            mDefaultText = value;
            UpdateLabel();
        }
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = mValue == "" ? mDefaultText : mValue;
        }
    }
}

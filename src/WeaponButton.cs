using UnityEngine;

/// <summary>
/// Sits beside an ETCButton and shows, hides and locks it for the pause popup and the control tasks.
/// </summary>
[RequireComponent(typeof(ETCButton))]
public class WeaponButton : MonoBehaviour
{
    /// <summary>
    /// Shows the button and gives it control back; animated has no tween of its own here.
    /// </summary>
    public void Show(bool animated)
    {
        GetComponent<ETCButton>().visible = true;
        EnableControl();
    }

    public void Hide()
    {
        GetComponent<ETCButton>().visible = false;
        DisableControl();
    }

    public void EnableControl()
    {
        GetComponent<ETCButton>().activated = true;
    }

    public void DisableControl()
    {
        GetComponent<ETCButton>().activated = false;
    }
}

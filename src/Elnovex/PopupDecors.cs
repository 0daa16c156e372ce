namespace Elnovex
{
    /// <summary>
    /// The decors a popup can show around its dialog; GoodPopupManager.ShowDecors tweens in each one listed.
    /// </summary>
    public enum PopupDecors
    {
        Left,
        Right,
        Top,
        Overlay
    }
}

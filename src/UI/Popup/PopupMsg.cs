namespace UI.Popup
{
    /// <summary>
    /// What a popup is opened with; the settings' popups are all the one ConfigPopup.
    /// </summary>
    public abstract class PopupMsg
    {
    }
}

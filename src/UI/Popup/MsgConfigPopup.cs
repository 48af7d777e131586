namespace UI.Popup
{
    /// <summary>Opens the settings popup without the data setting shown first.</summary>
    public class MsgConfigPopup : PopupMsg
    {
    }
}

namespace UI.Popup
{
    /// <summary>Opens the settings popup.</summary>
    public class ConfigMsg : PopupMsg
    {
    }
}

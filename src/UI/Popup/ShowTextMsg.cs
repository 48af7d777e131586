namespace UI.Popup
{
    /// <summary>Opens the popup with a short text, shown for the given number of frames.</summary>
    public class ShowTextMsg : PopupMsg
    {
        public string Text { get; }
        public int Frames { get; }

        public ShowTextMsg(string text, int frames)
        {
            Text = text;
            Frames = frames;
        }
    }
}

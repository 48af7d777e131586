namespace DebugMenu
{
    /// <summary>The font a debug row's text is drawn with.</summary>
    public enum EnumFont
    {
        Normal,
        Normaltext16PixcelLineSpacing16Stroke,
    }
}

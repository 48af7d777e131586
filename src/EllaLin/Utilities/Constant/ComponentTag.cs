namespace EllaLin.Utilities.Constant
{
    /// <summary>
    /// Tags of scene objects.
    /// </summary>
    public static class ComponentTag
    {
        public const string Player = "Player";
    }
}

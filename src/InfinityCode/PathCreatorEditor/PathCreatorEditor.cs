namespace InfinityCode.PathCreatorEditor
{
    /// <summary>
    /// Turns the stage map's paths on once the map is loaded.
    /// </summary>
    public static class PathCreatorEditor
    {
        public static bool IsMapActive { get; private set; }

        public static void AutoActivateMap()
        {
            IsMapActive = true;
        }
    }
}

namespace InfinityCode.PathCreatorEditor
{
    /// <summary>
    /// Turns the stage map's paths on once the map is loaded (no map here).
    /// </summary>
    public static class PathCreatorEditor
    {
        public static void AutoActivateMap()
        {
        }
    }
}

namespace RunAway.Scripts.Simple
{
    /// <summary>
    /// Switches of the stage map that the in-game flow turns (nothing here reads them).
    /// </summary>
    public static class MapReferences
    {
        public static void ActivateCompleteChance(bool isActive)
        {
        }
    }
}

namespace RunAway.Scripts.Simple
{
    /// <summary>
    /// Switches of the stage map that the in-game flow turns on and off.
    /// </summary>
    public static class MapReferences
    {
        public static bool IsCompleteChanceActive { get; private set; }

        public static void ActivateCompleteChance(bool isActive)
        {
            IsCompleteChanceActive = isActive;
        }
    }
}

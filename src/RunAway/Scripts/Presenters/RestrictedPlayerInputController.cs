namespace RunAway.Scripts.Presenters
{
    /// <summary>
    /// Which of the player's touch inputs are held back; the in-game presenter sets them (nothing here reads them).
    /// </summary>
    public static class RestrictedPlayerInputController
    {
        public enum RestrictedTouchType
        {
            Rest,
        }

        public static void HideShooterUI()
        {
        }

        public static void RestrictShooterTouchEvent(RestrictedTouchType? touchType)
        {
        }

        public static void RestrictAutoShootTouchEvent()
        {
        }

        public static void RestrictPlayerControlInputEvent()
        {
        }
    }
}

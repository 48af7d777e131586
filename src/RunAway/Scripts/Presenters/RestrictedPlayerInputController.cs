namespace RunAway.Scripts.Presenters
{
    /// <summary>
    /// Which of the player's touch inputs are held back; the in-game presenter sets them.
    /// </summary>
    public static class RestrictedPlayerInputController
    {
        public enum RestrictedTouchType
        {
            Rest,
        }

        public static bool IsShooterUIShown { get; private set; }
        /// <summary>Null: shooter touches are not restricted.</summary>
        public static RestrictedTouchType? ShooterTouchRestriction { get; private set; }
        public static bool IsAutoShootRestricted { get; private set; }
        public static bool IsPlayerControlRestricted { get; private set; }

        public static void HideShooterUI()
        {
            IsShooterUIShown = false;
        }

        public static void RestrictShooterTouchEvent(RestrictedTouchType? touchType)
        {
            ShooterTouchRestriction = touchType;
        }

        public static void RestrictAutoShootTouchEvent()
        {
            IsAutoShootRestricted = true;
        }

        public static void RestrictPlayerControlInputEvent()
        {
            IsPlayerControlRestricted = true;
        }
    }
}

namespace Shared.Database.Game.UI.InGameHeader
{
    /// <summary>
    /// The countdown shown in the in-game header after the single countdown.
    /// </summary>
    public class StartMultipleCountDirection
    {
        public static StartMultipleCountDirection StartMultipleCountController { get; } = new StartMultipleCountDirection();

        public void StartCountDirection()
        {
        }
    }
}

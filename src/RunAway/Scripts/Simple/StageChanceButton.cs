namespace RunAway.Scripts.Simple
{
    /// <summary>
    /// The stage chance gauge: full once its count reaches the maximum.
    /// </summary>
    public class StageChanceButton
    {
        public static StageChanceButton Share { get; } = new StageChanceButton();

        public int Count { get; private set; }
        public int MaxCount { get; private set; } = 3;

        public bool isOver()
        {
            return Count >= MaxCount;
        }

        public void changeGauge(bool canUse)
        {
        }

        public void changeCannotGauge()
        {
        }
    }
}

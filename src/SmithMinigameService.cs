/// <summary>
/// The smith minigame's time played, in seconds.
/// </summary>
public class SmithMinigameService
{
    public float CalismingTime { get; private set; }

    public void AddCalismingTime(float seconds)
    {
        CalismingTime += seconds;
    }
}

/// <summary>
/// The smith minigame's timer (nothing here reads its time).
/// </summary>
public class SmithMinigameService
{
    public void AddCalismingTime(float seconds)
    {
    }
}

/// <summary>
/// The cleanup minigame's timer (nothing here reads its time).
/// </summary>
public class CleanupMinigameService
{
    public void AddCleanTime(float seconds)
    {
    }
}

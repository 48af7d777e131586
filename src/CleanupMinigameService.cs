/// <summary>
/// The cleanup minigame's time played, in seconds.
/// </summary>
public class CleanupMinigameService
{
    public float CleanTime { get; private set; }

    public void AddCleanTime(float seconds)
    {
        CleanTime += seconds;
    }
}

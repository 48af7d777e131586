/// <summary>
/// The player's operations on their account.
/// </summary>
public static class UserOperation
{
    /// <summary>The player's data starts over, as on a first launch.</summary>
    public static void CleanUserInfo()
    {
        GRGameManager.Instance.PlayerService = new PlayerService();
    }
}

/// <summary>
/// Names of the sound clips the game plays.
/// </summary>
public static class AudioName
{
    public const string SE_GAMEOVER_FALLDOWN = "SE_GAMEOVER_FALLDOWN";
    public const string SE_DRILL_SHAKE = "SE_DRILL_SHAKE";
    public const string SE_GOAL_CHEERS = "SE_GOAL_CHEERS";
    public const string SE_GOAL_NORMAL = "SE_GOAL_NORMAL";
    public const string Picked = "Picked";
    public const string StageBgm = "StageBgm";
}

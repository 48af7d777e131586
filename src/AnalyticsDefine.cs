/// <summary>
/// Analytics event, parameter and user property names.
/// </summary>
public static class AnalyticsDefine
{
    /// <summary>
    /// Each constant is a compile-time string, so code that uses it gets the literal itself;
    /// changing a value changes that name everywhere the constant is used after recompiling.
    /// </summary>
    public const string Game = "runner";
    public const string PlayCount = "play_count";
    public const string StartUpCount = "start_up_count";
    public const string Reward = "reward";
    public const string Ads = "ads";
    public const string StageResult = "stage_result";
    public const string Stage = "stage";
    public const string Result = "result";
    public const string ShowMaxDebugMenu = "show_max_debug_menu";
}

/// <summary>
/// Fixed values of the run: debug switch, ad spacing, goal range and the skate tuning.
/// </summary>
public static class Data
{
#if DEBUG_MENU
    public const bool IS_DEBUG = true;
#else
    public const bool IS_DEBUG = false;
#endif
    /// <summary>Fields between two ad breaks.</summary>
    public const int AD_TERM = 3;
    /// <summary>How far ahead of a field its goal gimmick or item is looked for.</summary>
    public const float GOAL_DISTANCE_RANGE = 50f;
    public const bool IsSkateMode = false;
    public const bool IsTwoStep = false;
    public const string SKATE_DEFAULT = "SkateDefault";
    public const string SKATE_T = "SkateT";
    public const string SKATE_TRIGGER_COUNT_CLEAR = "Trick_";
    public const float MAN_SKATE_DEC_TIME_PARAM = 3f;
    public const float SKATE_CLEAR_JUMP_HEIGHT_NORMALIZE = 0.5f;
}

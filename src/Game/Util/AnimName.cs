namespace Game.Util
{
    /// <summary>
    /// Names of the race's screen animations; "_HYPHEN_" stands for a hyphen in the state name.
    /// </summary>
    public enum AnimName
    {
        GOAL_GAME,
        SUCCESS_RESULT,
        SPDMAX_HYPHEN_CUTIN,
        BESTSPD_CUTIN,
    }
}

/// <summary>
/// Keys of the switches kept in PlayerPrefs.
/// </summary>
public static class UserKeys
{
    /// <summary>
    /// Each value is the exact key PlayerPrefs stores the switch under. Changing a value, not just
    /// the constant's name, leaves data saved under the old key unread. Every value here matches
    /// its constant's name, case included.
    /// </summary>
    public const string IsDataLinked = "IsDataLinked";
    public const string isTutorial = "isTutorial";
    /// <summary>
    /// UserData.GameMode reads this key with GetInt and casts it to GameMode, so it must hold an
    /// int.
    /// </summary>
    public const string GameModeType = "GameModeType";
    public const string SelectSkin = "SelectSkin";
    public const string BestLevel = "BestLevel";
    public const string LevelId = "LevelId";
    public const string LoginedLevelId = "LoginedLevelId";
    public const string RingCount = "RingCount";
    public const string LifeCount = "LifeCount";
    public const string StageResultJson = "StageResultJson";
    public const string FirstLogined = "FirstLogined";
    public const string NowGaming = "NowGaming";
    public const string UsingSkinAssetBundleName = "UsingSkinAssetBundleName";
}

using UnityEngine;

/// <summary>
/// Flags of the loading flow. The consent flags read the player's saved GDPR choice.
/// </summary>
public static class Constant
{
    public static class SceneName
    {
        /// <summary>The title scene, loaded under the loading screen.</summary>
        public const string Start = "Start";
    }

    public static bool IsCheckedOffline { get; set; }
    public static bool IsOfflineMode { get; set; }
    public static bool IsForceUpdate { get; set; }

    public static bool IsSetConfigGDPR => PlayerPrefs.HasKey(GDPRDefine.SetGDPRDataCollectionAllowKey);
    private static bool IsDataCollectionAllowed => PlayerPrefs.GetInt(GDPRDefine.SetGDPRDataCollectionAllowKey) == 1;
    public static bool IsAdConsent => IsDataCollectionAllowed;
    public static bool IsAdUserData => IsDataCollectionAllowed;
    public static bool IsAdPersonalisation => IsDataCollectionAllowed;
    public static bool IsAnalytics => IsDataCollectionAllowed;
    public static bool IsSetAttribution => IsDataCollectionAllowed;

    /// <summary>Seconds after a load during which the home reward button's checks are skipped.</summary>
    public static float DisableTime = 1f;

    /// <summary>Animator state names of the racers.</summary>
    public static class Tag
    {
        public const string IDLE = "Idle";
        public const string START = "Start";
        public const string RUNDY = "Run";
        public const string NEEDLE_WAIT = "NeedleWait";
        public const string NEEDLE_DAMAGED = "NeedleDamage";
    }

    /// <summary>Tags of the objects racers touch.</summary>
    public enum TagName
    {
        WallL,
        WallR,
        Item,
        Goal,
        Main,
    }
}

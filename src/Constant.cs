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
}

using UnityEngine;

/// <summary>
/// Development switches, kept by key.
/// </summary>
public static class DevelopToggle
{
    public const string AddAdKey = "DevelopToggle_AddAd";

    /// <summary>Ad breaks between fields are on unless the switch turns them off.</summary>
    public static bool IsAddAd()
    {
        return PlayerPrefs.GetInt(AddAdKey, 1) == 1;
    }
}

/// <summary>
/// AppsFlyer event names.
/// </summary>
public enum AppsFlyerEventK
{
    PERSONALINFO_AGREE_OR_CHANGE,
}

/// <summary>
/// Tenjin attribution names: the clear event's transaction name in the TenjinEvent master, and
/// the API key (none in this build).
/// </summary>
public static class TenjinAnalyticsDefine
{
    public const string TenjinClearEvent = "clear";
    public const string ApiKey = "";
}

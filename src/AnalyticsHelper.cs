using System.Collections.Generic;

/// <summary>
/// Attribution events sent through AppsFlyer.
/// </summary>
public static class AnalyticsHelper
{
    public static void SendAppsFlyerEvent(AppsFlyerEventK eventName, Dictionary<string, string> eventValues)
    {
        AppsFlyerSDK.AppsFlyer.sendEvent(eventName.ToString(), eventValues);
    }
}

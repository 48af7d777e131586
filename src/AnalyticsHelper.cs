using System.Collections.Generic;

/// <summary>
/// Attribution events sent through AppsFlyer, and analytics events through Firebase.
/// </summary>
public static class AnalyticsHelper
{
    public static void SendAppsFlyerEvent(AppsFlyerEventK eventName, Dictionary<string, string> eventValues)
    {
        AppsFlyerSDK.AppsFlyer.sendEvent(eventName.ToString(), eventValues);
    }

    public static void SendFirebaseEvent(FirebaseEventK eventName)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName.ToString());
    }
}

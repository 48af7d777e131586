/*
 * Sends Google Analytics 4 events and user properties through Firebase Analytics, passing every
 * parameter value as text.
 */
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;

/// <summary>
/// Google Analytics 4 events and user properties, sent through Firebase Analytics.
/// </summary>
public static class GA4Extensions
{
    public static void Event(string name)
    {
        FirebaseAnalytics.LogEvent(name);
    }

    public static void Event(string name, Dictionary<string, object> parameters)
    {
        // Each value becomes its ToString text, so a null value throws before anything is logged.
        FirebaseAnalytics.LogEvent(name, parameters.Select(p => new Parameter(p.Key, p.Value.ToString())).ToArray());
    }

    public static void SetUserProperty(string name, string value)
    {
        FirebaseAnalytics.SetUserProperty(name, value);
    }
}

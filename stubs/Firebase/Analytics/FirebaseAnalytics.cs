// Stand-in for Firebase Analytics: events and user properties are logged, not sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public const string EventJoinLevel = "join_level";

        public static void LogEvent(string name, params Parameter[] parameters)
        {
            // Unlike Firebase, which drops events with invalid names or too many parameters, this
            // stub prints any name and parameters.
            Console.Out.WriteLine($"Firebase: event {name}" + string.Concat(parameters.Select(p => $" {p.Name}={p.Value}")));
        }

        public static void SetConsent(IDictionary<ConsentType, ConsentStatus> consentSettings)
        {
            Console.Out.WriteLine("Firebase: consent" + string.Concat(consentSettings.Select(p => $" {p.Key}={p.Value}")));
        }

        public static void SetUserProperty(string name, string property)
        {
            Console.Out.WriteLine($"Firebase: user property {name} = {property}");
        }
    }

    public enum ConsentType { AdStorage, AnalyticsStorage, AdUserData, AdPersonalization }

    public enum ConsentStatus { Granted, Denied }

    public class Parameter
    {
        internal readonly string Name;
        internal readonly object Value;
        public Parameter(string parameterName, string parameterValue) { Name = parameterName; Value = parameterValue; }
        public Parameter(string parameterName, long parameterValue) { Name = parameterName; Value = parameterValue; }
    }
}

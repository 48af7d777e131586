// Stand-in for the AppsFlyer attribution SDK: events are logged, not sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace AppsFlyerSDK
{
    public static class AppsFlyer
    {
        public static void sendEvent(string eventName, Dictionary<string, string> eventValues)
        {
            Console.Out.WriteLine($"AppsFlyer: event {eventName}" + string.Concat(eventValues.Select(p => $" {p.Key}={p.Value}")));
        }
    }
}

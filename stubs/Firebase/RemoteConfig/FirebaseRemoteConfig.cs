// Stand-in for Firebase Remote Config: no server, so a fetch fails and the defaults stand.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine.StandIn;

namespace Firebase.RemoteConfig
{
    public sealed class FirebaseRemoteConfig
    {
        static FirebaseRemoteConfig instance = new FirebaseRemoteConfig();

        static FirebaseRemoteConfig()
        {
            Engine.Resetting += () => instance = new FirebaseRemoteConfig();
        }

        readonly Dictionary<string, object> defaults = new Dictionary<string, object>();

        public static FirebaseRemoteConfig DefaultInstance => instance;

        public ConfigInfo Info { get; } = new ConfigInfo();

        /// <summary>
        /// Unlike Firebase, which reads fetch timeout and interval from these settings, this stub
        /// ignores them.
        /// </summary>
        public Task SetConfigSettingsAsync(ConfigSettings settings) => Task.CompletedTask;

        public Task SetDefaultsAsync(IDictionary<string, object> values)
        {
            lock (defaults)
                foreach (var pair in values) defaults[pair.Key] = pair.Value;
            return Task.CompletedTask;
        }

        public Task FetchAsync(TimeSpan cacheExpiration)
        {
            // The cache expiration is ignored, unlike Firebase, which skips fetching while cached
            // values are younger than it.
            Console.Out.WriteLine("Firebase: remote config fetch failed (no server)");
            Info.LastFetchStatus = LastFetchStatus.Failure;
            return Task.CompletedTask;
        }

        /// <summary>Nothing was fetched, so there is nothing to activate.</summary>
        public Task<bool> ActivateAsync() => Task.FromResult(false);

        public ConfigValue GetValue(string key)
        {
            lock (defaults)
                return new ConfigValue(defaults.TryGetValue(key, out var v) && v != null ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : "");
        }
    }

    public sealed class ConfigSettings
    {
    }

    public sealed class ConfigInfo
    {
        public LastFetchStatus LastFetchStatus { get; internal set; } = LastFetchStatus.Pending;
        /// <summary>Time of the last successful fetch; the epoch until one succeeds.</summary>
        public DateTime FetchTime { get; internal set; } = DateTime.UnixEpoch;
    }

    public struct ConfigValue
    {
        internal ConfigValue(string value) { StringValue = value; }

        public string StringValue { get; }
    }

    public enum LastFetchStatus { Success, Failure, Pending }
}

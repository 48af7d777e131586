// Stand-in for AppLovin MAX's MaxSdkCallbacks: the rewarded and app-open ad events.
using System;
using UnityEngine.StandIn;

public static class MaxSdkCallbacks
{
    public static class Rewarded
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdDisplayedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent;
        public static event Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> OnAdReceivedRewardEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;

        static Rewarded()
        {
            // Subscribers are dropped on each reset of the simulated engine. MAX has no such
            // reset, so its handlers stay until they are removed.
            Engine.Resetting += () =>
            {
                OnAdLoadedEvent = OnAdDisplayedEvent = OnAdHiddenEvent = null;
                OnAdReceivedRewardEvent = null;
                OnAdDisplayFailedEvent = null;
            };
        }

        internal static void Loaded(string id) => OnAdLoadedEvent?.Invoke(id, new MaxSdkBase.AdInfo());
        internal static void Displayed(string id) => OnAdDisplayedEvent?.Invoke(id, new MaxSdkBase.AdInfo());
        internal static void Hidden(string id) => OnAdHiddenEvent?.Invoke(id, new MaxSdkBase.AdInfo());
        internal static void ReceivedReward(string id) => OnAdReceivedRewardEvent?.Invoke(id, new MaxSdkBase.Reward(), new MaxSdkBase.AdInfo());
        internal static void DisplayFailed(string id) => OnAdDisplayFailedEvent?.Invoke(id, new MaxSdkBase.ErrorInfo(), new MaxSdkBase.AdInfo());
    }

    public static class AppOpen
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent;

        static AppOpen()
        {
            Engine.Resetting += () => OnAdHiddenEvent = null;
        }

        internal static void Hidden(string id) => OnAdHiddenEvent?.Invoke(id, new MaxSdkBase.AdInfo());
    }
}

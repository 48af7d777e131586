// Stand-in for AppLovin MAX's MaxSdk: ads load in one frame, show, report their reward and close; each call prints a line.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public class MaxSdk : MaxSdkBase
{
    static readonly HashSet<string> readyRewarded = new HashSet<string>();
    static readonly HashSet<string> readyAppOpen = new HashSet<string>();
    static readonly List<(int frame, Action action)> pending = new List<(int, Action)>();

    static MaxSdk()
    {
        Engine.Updating += () =>
        {
            var due = pending.FindAll(p => p.frame <= Time.frameCount);
            pending.RemoveAll(p => p.frame <= Time.frameCount);
            foreach (var p in due) p.action();
        };
        Engine.Resetting += () =>
        {
            readyRewarded.Clear();
            readyAppOpen.Clear();
            pending.Clear();
        };
    }

    MaxSdk() { }

    static void Log(string line) => Console.Out.WriteLine("MAX: " + line);

    /// <summary>Runs the action in the next frame's update.</summary>
    static void NextFrame(Action action) => pending.Add((Time.frameCount + 1, action));

    public static void LoadRewardedAd(string adUnitIdentifier)
    {
        Log($"load rewarded ad {adUnitIdentifier}");
        // Loading never fails in this stub. In MAX a load can fail and raise a load-failed event
        // instead of the loaded one.
        NextFrame(() =>
        {
            readyRewarded.Add(adUnitIdentifier);
            MaxSdkCallbacks.Rewarded.Loaded(adUnitIdentifier);
        });
    }

    public static bool IsRewardedAdReady(string adUnitIdentifier)
    {
        var ready = readyRewarded.Contains(adUnitIdentifier);
        Log($"rewarded ad {adUnitIdentifier} ready: {ready}");
        return ready;
    }

    public static void ShowRewardedAd(string adUnitIdentifier)
    {
        if (!readyRewarded.Remove(adUnitIdentifier))
        {
            Log($"show rewarded ad {adUnitIdentifier}: not ready, display failed");
            MaxSdkCallbacks.Rewarded.DisplayFailed(adUnitIdentifier);
            return;
        }
        Log($"show rewarded ad {adUnitIdentifier}");
        MaxSdkCallbacks.Rewarded.Displayed(adUnitIdentifier);
        NextFrame(() =>
        {
            MaxSdkCallbacks.Rewarded.ReceivedReward(adUnitIdentifier);
            MaxSdkCallbacks.Rewarded.Hidden(adUnitIdentifier);
        });
    }

    public static void LoadAppOpenAd(string adUnitIdentifier)
    {
        Log($"load app open ad {adUnitIdentifier}");
        // No loaded event is raised for app-open ads in this stub, while MAX raises one.
        NextFrame(() => readyAppOpen.Add(adUnitIdentifier));
    }

    public static bool IsAppOpenAdReady(string adUnitIdentifier) => readyAppOpen.Contains(adUnitIdentifier);

    public static void ShowAppOpenAd(string adUnitIdentifier)
    {
        readyAppOpen.Remove(adUnitIdentifier);
        Log($"show app open ad {adUnitIdentifier}");
        NextFrame(() => MaxSdkCallbacks.AppOpen.Hidden(adUnitIdentifier));
    }

    /// <summary>
    /// Banners and MRECs are only logged here and nothing is shown, unlike MAX, which displays an
    /// ad view.
    /// </summary>
    public static void CreateBanner(string adUnitIdentifier, BannerPosition bannerPosition) => Log($"create banner {adUnitIdentifier} at {bannerPosition}");

    public static void ShowBanner(string adUnitIdentifier) => Log($"show banner {adUnitIdentifier}");

    public static void HideBanner(string adUnitIdentifier) => Log($"hide banner {adUnitIdentifier}");

    public static void CreateMRec(string adUnitIdentifier, AdViewPosition mrecPosition) => Log($"create MREC {adUnitIdentifier} at {mrecPosition}");

    public static void ShowMRec(string adUnitIdentifier) => Log($"show MREC {adUnitIdentifier}");

    public static void HideMRec(string adUnitIdentifier) => Log($"hide MREC {adUnitIdentifier}");
}

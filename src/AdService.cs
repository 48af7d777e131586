/*
 * Wraps the MAX ad SDK, building banner, rectangle banner, video and app-open wrappers from
 * platform-specific unit IDs. It also shows or hides banners and shows app-open and rewarded video
 * ads. Full-screen requests take the rewarded path. When no rewarded ad is ready, a load is
 * started and a timer races the SDK's loaded event, and whichever comes first cancels the other.
 * LoadAdOnBoot must run before the show and hide methods, which use the wrapper fields without
 * null checks.
 */
using System;
using System.Linq;
using Shared.Database.Game;
using UniRx;

public class AdService
{
    #region Max Initialize Ad
    private MAXInterstitialAd MAXInterStitialAdInstance;
    private MAXBannerAd MAXBannerAdInstance;
    private MAXRectangleBannerAd MAXRectangleBannerAdInstance;
    private MAXVideoAd MAXVideoAdInstace;
    private MAXAppOpenAd MAXAppOpenAdInstance;
    public bool IsMaxInitialized;
    // The debug menu's switch for interstitials.
    public bool IsShowInterstitialAds = true;
    #endregion
    /// <summary>
    /// Holds the timer subscription of the latest load wait started by ShowFullScreenAd, and each
    /// new wait replaces it.
    /// </summary>
    private IDisposable _timeoutDisposable;
    #region private method
    /// <summary>
    /// The ad unit ID of the key's row for this platform, or "undefined" when no row has the key.
    /// </summary>
    private string GetSdkId(string key)
    {
        var id = GameService.Database.SdkIds.Values.FirstOrDefault(e => e.Keyword == key);

        // Any platform name other than "ios" selects the Android ID.
        return id == null ? "undefined" : Define.GetPlatformName() == "ios" ? id.Ios : id.Android;
    }

    #endregion

    #region public method
    public void LoadAdOnBoot()
    {
        // Each wrapper is created only while its field is null, so repeated calls keep the
        // existing instances.
        if (this.MAXBannerAdInstance == null){ this.MAXBannerAdInstance = new MAXBannerAd(this.GetSdkId(Define.SdkIdBannerAdMax)); }
        if (this.MAXRectangleBannerAdInstance == null){ this.MAXRectangleBannerAdInstance = new MAXRectangleBannerAd(this.GetSdkId(Define.SdkIdRectangleBannerAdMax)); }
        if (this.MAXVideoAdInstace == null){ this.MAXVideoAdInstace = new MAXVideoAd(this.GetSdkId(Define.SdkIdVideoAdMax)); }
        if (this.MAXAppOpenAdInstance == null){ this.MAXAppOpenAdInstance = new MAXAppOpenAd(this.GetSdkId(Define.SdkIdAppOpenOpenAd)); }
    }

    /// <summary>
    /// Both arguments are ignored, and the reload goes through GRGameManager's AdService to use the
    /// app-open unit ID configured there.
    /// </summary>
    public void OnAppOpenDismissedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
    {
        // The ad is hidden. Pre-load the next ad.
        MaxSdk.LoadAppOpenAd(GRGameManager.Instance.AdService.GetSdkId(Define.SdkIdAppOpenOpenAd));
    }

    public void OnApplicationPause(bool pauseStatus)
    {
    }

    public bool IsRewardReady()
    {
        // Asks the SDK directly by the rewarded unit ID rather than through the MAXVideoAd
        // wrapper.
        return MaxSdk.IsRewardedAdReady(this.GetSdkId(Define.SdkIdVideoAdMax));
    }

    public void ShowAppOpenAd()
    {
        this.ShowMAXAppOpenAd();
    }

    private void ShowMAXAppOpenAd()
    {
        // A loaded ad shows; otherwise one is loaded.
        if (this.MAXAppOpenAdInstance.IsReady())
        {
            this.MAXAppOpenAdInstance.ShowAds();
            return;
        }
        MaxSdk.LoadAppOpenAd(this.GetSdkId(Define.SdkIdAppOpenOpenAd));
    }

    public void ShowBannerBottom(Action failedCB = null)
    {
        this.ShowMAXBannerBottom(failedCB);
    }

    public void HideBannerBottom()
    {
        this.HideMAXBannerBannerBottom();
    }

    private void ShowMAXBannerBottom(Action failedCB = null)
    {
        this.MAXBannerAdInstance.Show();
    }

    private void HideMAXBannerBannerBottom()
    {
        this.MAXBannerAdInstance.Hide();
    }

    public void ShowRectangleBanner()
    {
        this.ShowMaxRectangleBanner();
    }

    public void HideRectangleBanner()
    {
        this.HideMaxRectangleBanner();
    }

    private void ShowMaxRectangleBanner()
    {
        this.MAXRectangleBannerAdInstance.Show();
    }

    private void HideMaxRectangleBanner()
    {
        this.MAXRectangleBannerAdInstance.Hide();
    }

    public void ShowFullScreenAd(Action callback = null)
    {
        // The callback runs once for a request: at the first of success, close or failure.
        var isCalled = false;
        // The flag lives in the closure, so passing this one delegate as both onSuccess and
        // onFailed lets only the first call through. For example, after a load timeout has run it,
        // a later success call returns at the check.
        Action once = () =>
        {
            if (isCalled) return;
            isCalled = true;
            callback?.Invoke();
        };
        this.ShowFullScreenAd(once, once);
    }

    public void ShowFullScreenAd(Action onSuccess, Action onFailed,
        Action onWillShow = null)
    {
        // Null callbacks become empty actions, so every later path can invoke them without null
        // checks.
        if (onWillShow == null)
        {
            onWillShow = () =>
            {
            };
        }

        if (onSuccess == null)
        {
            onSuccess = () =>
            {
            };
        }

        if (onFailed == null)
        {
            onFailed = () =>
            {
            };
        }

        if (this.IsRewardReady())
        {
            this.ShowRewardVideoAd(onSuccess, onFailed, onWillShow);
        }
        else
        {
            // When no rewarded ad is ready, a load is requested: the ad shows once it has loaded,
            // and onFailed runs if it has not loaded within Define.VideoAdTimeOutSeconds.
            MaxSdk.LoadRewardedAd(this.GetSdkId(Define.SdkIdVideoAdMax));
            // Declared before onLoaded so the handler can dispose it. Each path unsubscribes
            // onLoaded, so at most one of showing the ad and onFailed follows a request.
            IDisposable timeout = null;
            Action<string, MaxSdkBase.AdInfo> onLoaded = null;
            onLoaded = (adUnitId, adInfo) =>
            {
                // Loaded events for other unit IDs are ignored, which leaves the handler and the
                // timer waiting.
                if (adUnitId != this.GetSdkId(Define.SdkIdVideoAdMax)) return;
                MaxSdkCallbacks.Rewarded.OnAdLoadedEvent -= onLoaded;
                timeout.Dispose();
                this.ShowRewardVideoAd(onSuccess, onFailed, onWillShow);
            };
            MaxSdkCallbacks.Rewarded.OnAdLoadedEvent += onLoaded;
            // With a timeout of 5 seconds, a load at 3 seconds disposes this timer and shows the
            // ad. A load at 6 seconds comes after the timer has removed the handler and run
            // onFailed, so nothing is shown.
            this._timeoutDisposable = timeout = Observable.Timer(TimeSpan.FromSeconds(Define.VideoAdTimeOutSeconds))
                .Subscribe(_ =>
                {
                    MaxSdkCallbacks.Rewarded.OnAdLoadedEvent -= onLoaded;
                    onFailed();
                });
        }
    }

    public bool CanShowFullScreenAd()
    {
        return this.IsRewardReady();
    }

    public void ShowRewardVideoAd(Action onSuccess = null, Action onFailed = null, Action onWillShow = null)
    {
        // Ad-free accounts get onSuccess at once and never reach the SDK, and onWillShow and
        // onFailed are not called.
        if (GameService.Player.IsNoAdsAccount())
        {
            if (onSuccess != null) onSuccess();
            return;
        }
        // リワードAD表示開始前
        if (onWillShow == null)
        {
            onWillShow = () =>
            {
            };
        }

        // The close callback also runs onSuccess, so a caller may see onSuccess from both the
        // success and the close callbacks.
        bool isLoad = ShowMAXVideoAd(onWillShow, onSuccess, onFailed, () =>
        {
            // closeは判定に入らないようにしているので、閉じた場合は、successを返す
            if (onSuccess != null) onSuccess();
        });

        // 何らかの理由でリワードAD挿入に失敗したとき
        if (!isLoad && onFailed != null)
        {
            onFailed();
        }
    }
    #endregion

    #region MAXvideoAd
    private bool ShowMAXVideoAd(Action willShowCB, Action successCB, Action failedCB, Action onClosedCB)
    {
        bool isLoad = false;

        // Only a ready wrapper is shown, after the analytics event is sent. Otherwise false is
        // returned and no load is started here.
        if (this.MAXVideoAdInstace.IsReady())
        {
            GRGameManager.Instance.AnalyticsService.SendEvent(Define.LogBannerPassageShowAdMax);
            isLoad = true;

            this.MAXVideoAdInstace.ShowAds(willShowCB, successCB, failedCB, onClosedCB);
        }

        return isLoad;
    }
    #endregion

    /// <summary>Set by the result panels: runs when a full-screen ad starts and after it closes.</summary>
    public Action InterstitialAction;
    public Action InterstitialRelease;
}

using System;

/// <summary>
/// The rewarded video of one MAX ad unit: loaded at once, shown with the caller's callbacks,
/// and loaded again when it closes or fails to show.
/// </summary>
public class MAXVideoAd
{
    private readonly string _adUnitId;
    private Action _willShow, _success, _failed, _closed;

    public MAXVideoAd(string adUnitId)
    {
        _adUnitId = adUnitId;
        MaxSdkCallbacks.Rewarded.OnAdDisplayedEvent += (id, info) => { if (id == _adUnitId) _willShow?.Invoke(); };
        MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += (id, reward, info) => { if (id == _adUnitId) _success?.Invoke(); };
        MaxSdkCallbacks.Rewarded.OnAdHiddenEvent += (id, info) => { if (id == _adUnitId) Done(_closed); };
        MaxSdkCallbacks.Rewarded.OnAdDisplayFailedEvent += (id, error, info) => { if (id == _adUnitId) Done(_failed); };
        MaxSdk.LoadRewardedAd(adUnitId);
    }

    public bool IsReady() => MaxSdk.IsRewardedAdReady(_adUnitId);

    public void ShowAds(Action willShow, Action success, Action failed, Action closed)
    {
        _willShow = willShow;
        _success = success;
        _failed = failed;
        _closed = closed;
        MaxSdk.ShowRewardedAd(_adUnitId);
    }

    private void Done(Action callback)
    {
        _willShow = _success = _failed = _closed = null;
        callback?.Invoke();
        MaxSdk.LoadRewardedAd(_adUnitId);
    }
}

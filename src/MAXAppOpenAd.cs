/// <summary>
/// The app-open ad of one MAX ad unit, loaded at once and loaded again when it closes.
/// </summary>
public class MAXAppOpenAd
{
    private readonly string _adUnitId;

    public MAXAppOpenAd(string adUnitId)
    {
        _adUnitId = adUnitId;
        MaxSdkCallbacks.AppOpen.OnAdHiddenEvent += (id, info) => { if (id == _adUnitId) GRGameManager.Instance.AdService.OnAppOpenDismissedEvent(id, info); };
        MaxSdk.LoadAppOpenAd(adUnitId);
    }

    public bool IsReady() => MaxSdk.IsAppOpenAdReady(_adUnitId);

    public void ShowAds()
    {
        MaxSdk.ShowAppOpenAd(_adUnitId);
    }
}

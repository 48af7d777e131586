/// <summary>
/// The bottom banner of one MAX ad unit.
/// </summary>
public class MAXBannerAd
{
    private readonly string _adUnitId;

    public MAXBannerAd(string adUnitId)
    {
        _adUnitId = adUnitId;
        MaxSdk.CreateBanner(adUnitId, MaxSdkBase.BannerPosition.BottomCenter);
    }

    public void Show() => MaxSdk.ShowBanner(_adUnitId);

    public void Hide() => MaxSdk.HideBanner(_adUnitId);
}

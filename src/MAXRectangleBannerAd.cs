/// <summary>
/// The centred rectangle (MREC) banner of one MAX ad unit.
/// </summary>
public class MAXRectangleBannerAd
{
    private readonly string _adUnitId;

    public MAXRectangleBannerAd(string adUnitId)
    {
        _adUnitId = adUnitId;
        MaxSdk.CreateMRec(adUnitId, MaxSdkBase.AdViewPosition.Centered);
    }

    public void Show() => MaxSdk.ShowMRec(_adUnitId);

    public void Hide() => MaxSdk.HideMRec(_adUnitId);
}

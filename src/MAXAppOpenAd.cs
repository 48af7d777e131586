/// <summary>
/// The app-open ad of one MAX ad unit, loaded at once.
/// </summary>
public class MAXAppOpenAd
{
    public MAXAppOpenAd(string adUnitId)
    {
        MaxSdk.LoadAppOpenAd(adUnitId);
    }
}

/// <summary>
/// A MAX interstitial ad unit; nothing makes one yet.
/// </summary>
public class MAXInterstitialAd
{
}

/// <summary>
/// App-wide keys and numbers: the ad unit keywords of the SdkIds master and the reward video
/// timeout.
/// </summary>
public static class Define
{
    public const string SdkIdBannerAdMax = "BannerAdMax";
    public const string SdkIdRectangleBannerAdMax = "RectangleBannerAdMax";
    public const string SdkIdVideoAdMax = "VideoAdMax";
    public const string SdkIdAppOpenOpenAd = "AppOpenAdMax";
    public const string LogBannerPassageShowAdMax = "banner_passage_show_ad_max";
    public const float VideoAdTimeOutSeconds = 5f;

    /// <summary>"ios" on iOS, else "android".</summary>
    public static string GetPlatformName()
    {
#if UNITY_IOS
        return "ios";
#else
        return "android";
#endif
    }
}

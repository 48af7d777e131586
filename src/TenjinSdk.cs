/// <summary>
/// The Tenjin attribution SDK: the player's GDPR consent and the SDK's start.
/// </summary>
public class TenjinSdk
{
    public static TenjinSdk Instance { get; } = new TenjinSdk();

    private BaseTenjin Tenjin => global::Tenjin.getInstance(TenjinAnalyticsDefine.ApiKey);

    /// <summary>Tenjin tracks only when every kind of consent is given.</summary>
    public void LogGDPRConsent(bool adConsent, bool adUserData, bool adPersonalisation, bool analytics)
    {
        if (adConsent && adUserData && adPersonalisation && analytics)
            Tenjin.OptIn();
        else
            Tenjin.OptOut();
    }

    public void SetupSdk()
    {
        Tenjin.Connect();
    }
}

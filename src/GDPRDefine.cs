/// <summary>
/// GDPR texts and keys: the saved consent's key, the support mailers' address and templates
/// (subject: {0} app version, {1} company; body: {0} user id, {1} advertising id), and the
/// display names of the time zones taken as outside the GDPR.
/// </summary>
public static class GDPRDefine
{
    public const string SetGDPRDataCollectionAllowKey = "GDPRDataCollectionAllow";
    public const string CompanyName = "Runner Games";
    public const string PartnerLinkMailAdress = "support@runner-games.example";
    public const string PartnerLinkMailSubject = "[Contact] version {0} / {1}";
    public const string PartnerLinkMailBody = "User ID: {0}\nAdvertising ID: {1}\n";
    public const string DeleteAllMyDataMailSubject = "[Delete all my data] version {0} / {1}";
    public const string DeleteAllMyDataMailBody = "Please delete all my data.\nUser ID: {0}\nAdvertising ID: {1}\n";
    public static readonly string[] TimeZoneNames = { "(UTC+09:00) Osaka, Sapporo, Tokyo", "(UTC+09:00) Seoul" };
}

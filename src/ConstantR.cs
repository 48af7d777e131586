/// <summary>
/// The addresses that the popups open, as the settings name them.
/// </summary>
public static class ConstantR
{
    public static string TermsOfUse => GRGameSettings.Instance.TermsOfUseUrl;
    public static string PrivacyPolicy => GRGameSettings.Instance.PrivacyPolicyUrl;
    public static string RealBaseUrl => GRGameSettings.Instance.RealBaseUrl;
}

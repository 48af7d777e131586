// Stand-in for the iOS tracking bridge: there is no advertising identifier off iOS, so it answers zeros.
public static class SharedManager
{
    public static string getAdvertisingIdentifier() => "00000000-0000-0000-0000-000000000000";
}

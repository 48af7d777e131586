// Stand-in for Firebase Analytics: the namespace the game imports (no member is called yet).
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
    }
}

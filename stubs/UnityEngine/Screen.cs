// Stand-in for UnityEngine.Screen: a portrait phone screen of fixed size.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width => 1080;
    }
}

// Stand-in for UnityEngine.Handheld: a vibration prints a line.
namespace UnityEngine
{
    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("[Vibrate]");
    }
}

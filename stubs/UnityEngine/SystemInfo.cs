// Stand-in for UnityEngine.SystemInfo: the machine the game runs on.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string operatingSystem => System.Runtime.InteropServices.RuntimeInformation.OSDescription;
    }
}

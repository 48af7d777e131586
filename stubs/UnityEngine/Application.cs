// Stand-in for UnityEngine.Application: data paths set by the host; OpenURL prints a line.
using System;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = System.IO.Path.GetTempPath();
        public static string streamingAssetsPath { get; set; } = AppContext.BaseDirectory;
        public static string version { get; set; } = "1.0.0";
        public static int targetFrameRate { get; set; } = -1;
        public static bool isMobilePlatform => false;
        /// <summary>This machine is on its own network.</summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;

        public static void OpenURL(string url) => Console.Out.WriteLine("OpenURL " + url);
    }
}

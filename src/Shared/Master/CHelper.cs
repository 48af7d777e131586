using UnityEngine;

namespace Shared.Master
{
    /// <summary>
    /// Test log; every path prints one line here.
    /// </summary>
    public static class CHelper
    {
        public static void LogTest(string message, LogPath path = LogPath.Local)
        {
            Debug.Log(message);
        }
    }
}

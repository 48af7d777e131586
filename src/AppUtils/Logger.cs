using UnityEngine;

namespace AppUtils
{
    /// <summary>
    /// Writes the game's access log lines.
    /// </summary>
    public class Logger
    {
        public static Logger Instance { get; } = new Logger();

        public void AccessLog(string eventName, AccessLogDTO log)
        {
            Debug.Log($"[AccessLog] {eventName} user {log.UserId} at {log.LoggedAt:O}");
        }
    }
}

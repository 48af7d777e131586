namespace Shared.Master
{
    /// <summary>
    /// Where CHelper sends a test log line.
    /// </summary>
    public enum LogPath
    {
        Local,
    }
}

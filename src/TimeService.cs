using System;

/// <summary>
/// The real-world clock: Unix time and the date in Japan (UTC+9), by which daily counters reset.
/// </summary>
public class TimeService
{
    public static TimeService Instance { get; } = new TimeService();

    public long GetUnixTimeSeconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds() + ManualDiffSeconds;
    }

    /// <summary>The date in Japan, moved by the debug menu's manual clock when it is on.</summary>
    public DateTime GetJstDateTime()
    {
        return GetRealJstDateTime().AddSeconds(ManualDiffSeconds);
    }

    public DateTime GetRealJstDateTime()
    {
        return DateTime.UtcNow.AddHours(9);
    }

    long ManualDiffSeconds => DebugService.IsManualDateTime() ? DebugService.GetManualDiffTime() : 0;

    public bool IsSameDate(DateTime a, DateTime b)
    {
        return a.Date == b.Date;
    }
}

using System;

/// <summary>
/// The real-world clock: Unix time and the date in Japan (UTC+9), by which daily counters reset.
/// </summary>
public class TimeService
{
    public static TimeService Instance { get; } = new TimeService();

    public long GetUnixTimeSeconds()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }

    public DateTime GetJstDateTime()
    {
        return DateTime.UtcNow.AddHours(9);
    }

    public bool IsSameDate(DateTime a, DateTime b)
    {
        return a.Date == b.Date;
    }
}

// Stand-in for the Tenjin attribution SDK: events are logged, not sent.
using System;

public static class Tenjin
{
    /// <summary>
    /// Ignores apiKey; Tenjin caches an instance per key.
    /// </summary>
    public static BaseTenjin getInstance(string apiKey) => new BaseTenjin();
}

public class BaseTenjin
{
    internal BaseTenjin() { }

    public void SendEvent(string eventName, string eventValue)
    {
        Console.Out.WriteLine($"Tenjin: event {eventName} = {eventValue}");
    }

    public void OptIn() => Console.Out.WriteLine("Tenjin: opt in");

    public void OptOut() => Console.Out.WriteLine("Tenjin: opt out");

    public void Connect() => Console.Out.WriteLine("Tenjin: connect");
}

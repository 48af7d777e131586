// Stand-in for Firebase Crashlytics: a reported exception prints a line.
using System;

namespace Firebase.Crashlytics
{
    public static class Crashlytics
    {
        public static void LogException(Exception exception)
        {
            Console.Out.WriteLine($"Firebase: crashlytics exception {exception.GetType().Name}: {exception.Message}");
        }
    }
}

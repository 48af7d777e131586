using System;

namespace Shared.Database.User
{
    /// <summary>
    /// The time the last result was reached.
    /// </summary>
    public static class MainMenuHolder
    {
        public static DateTime systemTimeBackup;
    }
}

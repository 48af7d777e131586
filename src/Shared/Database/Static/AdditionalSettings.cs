using System;

namespace Shared.Database.Static
{
    /// <summary>
    /// Fixed in-game timings.
    /// </summary>
    public static class AdditionalSettings
    {
        /// <summary>Time from the scene's start until the stage is ready to play.</summary>
        public static TimeSpan timeReady = TimeSpan.FromSeconds(1);
    }
}

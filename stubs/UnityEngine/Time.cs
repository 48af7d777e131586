// Stand-in for UnityEngine.Time: simulated frame time, 1/60 s a frame, never the wall clock.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1f;
        /// <summary>
        /// This is worked out on each read, so setting timeScale changes deltaTime at once,
        /// mid-frame, where Unity keeps it fixed for the frame.
        /// </summary>
        public static float deltaTime => unscaledDeltaTime * timeScale;
        internal static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;

        internal static void Advance(float frameTime)
        {
            frameCount++;
            unscaledDeltaTime = frameTime;
            time += frameTime * timeScale;
        }

        internal static void Reset()
        {
            timeScale = 1f;
            unscaledDeltaTime = 0;
            time = 0;
            frameCount = 0;
        }
    }
}

using UnityEngine;

public static class VibratorFactory
{
    public static IVibrate GetVibrator()
    {
        // Always returns the no-op vibrator, whatever the platform.
        return new EmptyVibrator();
    }
}

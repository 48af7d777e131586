using UnityEngine;

public static class VibratorFactory
{
    public static IVibrate GetVibrator()
    {
        // The no-op vibrator while the player's vibration setting is off.
        return GameService.Player.Info.EnableVibe ? new AndroidVibrator() : new EmptyVibrator();
    }
}

/// <summary>
/// Vibration service contract: set up, play a VibrateType, and release.
/// </summary>
public interface IVibrate
{
    void Initialize();
    void PlayVibrate(VibrateType Type);
    void Release();
}

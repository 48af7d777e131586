/// <summary>
/// Implements IVibrate with empty methods, so vibration requests have no effect.
/// </summary>
public class EmptyVibrator : IVibrate
{
    public void Initialize()
    {
    }

    public void PlayVibrate(VibrateType Type)
    {
    }

    public void Release()
    {
    }
}

using UnityEngine;

/// <summary>
/// The snow that follows a racer.
/// </summary>
public class SnowBehaviour : MonoBehaviour
{
    /// <summary>The snow turns at this speed; 0 while a racer is in a needle trap.</summary>
    public float Speed { get; private set; } = 1f;

    public void SetSpeed()
    {
        Speed = 0f;
    }

    public void RestoreInitialSpeedAndRotate()
    {
        Speed = 1f;
    }

    public void StopRotate()
    {
    }

    public void AfterstateItemCountIncreaseCount()
    {
    }
}

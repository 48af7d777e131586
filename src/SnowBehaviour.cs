using UnityEngine;

/// <summary>
/// The snow that follows a racer: it turns until stopped and counts the items found.
/// </summary>
public class SnowBehaviour : MonoBehaviour
{
    public bool IsRotating { get; private set; } = true;
    public int ItemCount { get; private set; }

    /// <summary>The snow turns at this speed; 0 while a racer is in a needle trap.</summary>
    public float Speed { get; private set; } = 1f;

    public void SetSpeed()
    {
        Speed = 0f;
    }

    public void RestoreInitialSpeedAndRotate()
    {
        Speed = 1f;
        IsRotating = true;
    }

    public void StopRotate()
    {
        IsRotating = false;
    }

    public void AfterstateItemCountIncreaseCount()
    {
        ItemCount++;
    }
}

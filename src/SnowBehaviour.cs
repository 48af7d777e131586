using UnityEngine;

/// <summary>
/// The snow that follows a racer: it turns until stopped and counts the items found.
/// </summary>
public class SnowBehaviour : MonoBehaviour
{
    public bool IsRotating { get; private set; } = true;
    public int ItemCount { get; private set; }

    public void StopRotate()
    {
        IsRotating = false;
    }

    public void AfterstateItemCountIncreaseCount()
    {
        ItemCount++;
    }
}

using UnityEngine;

/// <summary>
/// Marks the point on a way-point path where the needle trap checks the racers queueing behind it.
/// </summary>
public class QueueChecker : MonoBehaviour
{
}

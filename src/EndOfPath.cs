using UnityEngine;

/// <summary>
/// Marks the end of a way-point path.
/// </summary>
public class EndOfPath : MonoBehaviour
{
}

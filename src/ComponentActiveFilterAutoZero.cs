using UnityEngine;

/// <summary>
/// Counts the filters put on an object's active state.
/// </summary>
public class ComponentActiveFilterAutoZero : MonoBehaviour
{
    public int FilterCount { get; private set; }

    public void AddFilter()
    {
        FilterCount++;
    }
}

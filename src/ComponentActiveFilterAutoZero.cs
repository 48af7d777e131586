using UnityEngine;

/// <summary>
/// Takes the filters put on an object's active state (nothing here reads them).
/// </summary>
public class ComponentActiveFilterAutoZero : MonoBehaviour
{
    public void AddFilter()
    {
    }
}

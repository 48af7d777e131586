using UnityEngine;

/// <summary>
/// What a pooled marker or effect does when it is cut short.
/// </summary>
public static class PooledObjectExtensions
{
    /// <summary>Ends the marker now: it goes back to the pool.</summary>
    public static void Interrupt(this GameObject pooledObject)
    {
        ObjectPoolManager.Instance.ReturnObjToPool(pooledObject);
    }
}

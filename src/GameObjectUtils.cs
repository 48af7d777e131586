using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Finds the scene's active objects.
/// </summary>
public static class GameObjectUtils
{
    /// <summary>The objects of the components of type T that match.</summary>
    public static IEnumerable<GameObject> FindAll<T>(Func<T, bool> match) where T : Component
    {
        return UnityEngine.Object.FindObjectsOfType<T>().Where(match).Select(c => c.gameObject);
    }

    public static IEnumerable<GameObject> FindAll(Func<GameObject, bool> match)
    {
        return UnityEngine.Object.FindObjectsOfType<GameObject>().Where(match);
    }
}

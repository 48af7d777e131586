using System.Collections.Generic;

/// <summary>
/// Collection helpers.
/// </summary>
public static class Utility
{
    /// <summary>
    /// A random item of the list.
    /// </summary>
    public static T GetRandomCollectionItem<T>(List<T> list)
    {
        return list[UnityEngine.Random.Range(0, list.Count)];
    }
}

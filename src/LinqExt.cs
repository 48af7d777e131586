/*
 * Adds lazy fixed-size chunking and random element picking to any IEnumerable.
 */
using System.Collections.Generic;
using System.Linq;

public static class LinqExt
{
    public static IEnumerable<IEnumerable<T>> Chunks<T>(this IEnumerable<T> List, int Size)
    {
        int i = 0;
        // A Size of zero or less yields nothing; 5 items with Size 2 give [0,1], [2,3], [4].
        while (Size > 0 && i < List.Count())
        {
            yield return List.Skip(i).Take(Size);
            i += Size;
        }
    }

    public static T RandomAt<T>(this IEnumerable<T> ie)
    {
        // Unity's int Range excludes its maximum, so the index lies in 0..Count-1.
        return ie.ElementAt(UnityEngine.Random.Range(0, ie.Count()));
    }
}

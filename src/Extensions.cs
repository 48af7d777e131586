using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Helpers for random draws.
/// </summary>
public static class Extensions
{
    /// <summary>
    /// Draws an index with chance in proportion to its weight; indexes in excluded (may be null)
    /// are never drawn.
    /// </summary>
    public static int GetWeightedRandomExcluding(List<float> weights, ICollection<int> excluded)
    {
        var candidates = Enumerable.Range(0, weights.Count).Where(i => excluded == null || !excluded.Contains(i)).ToList();
        var draw = UnityEngine.Random.Range(0f, candidates.Sum(i => weights[i]));
        foreach (var i in candidates)
        {
            draw -= weights[i];
            if (draw < 0f)
            {
                return i;
            }
        }
        return candidates.Last();
    }
}

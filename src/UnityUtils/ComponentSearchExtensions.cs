/*
 * Finds components on an object and its children, inactive ones included, through Unity's
 * hierarchy lookups with includeInactive set to true.
 */
using UnityEngine;

namespace UnityUtils
{
    /// <summary>Component lookups in an object's hierarchy.</summary>
    public static class ComponentSearchExtensions
    {
        public static T WithComponentInChildren<T>(this GameObject obj) where T : Component
        {
            // A null or destroyed object yields null.
            return obj != null ? obj.GetComponentInChildren<T>(true) : null;
        }

        public static T[] WithAllComponents<T>(this Transform transform) where T : Component
        {
            return transform.GetComponentsInChildren<T>(true);
        }
    }
}

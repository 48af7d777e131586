using UnityEngine;

namespace UnityUtils
{
    /// <summary>Lookups of components under an object, inactive ones included.</summary>
    public static class UnityUtilsExtensions
    {
        public static T WithComponentInChildren<T>(this GameObject gameObject) where T : Component
        {
            return gameObject.GetComponentInChildren<T>(true);
        }

        public static T[] WithAllComponents<T>(this Transform transform) where T : Component
        {
            return transform.GetComponentsInChildren<T>(true);
        }
    }
}

// Stand-in for scene and prefab data: null serialized references get blank child objects named after the field.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
    internal static class Placeholders
    {
        static readonly Stack<Type> filling = new Stack<Type>();

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        public static void Fill(Component c)
        {
            var type = c.GetType();
            if (filling.Contains(type)) return;
            filling.Push(type);
            try
            {
                foreach (var f in SerializedFields(type))
                {
                    var ft = f.FieldType;
                    if (f.GetValue(c) != null) continue;
                    // Only arrays of GameObjects or components are set to empty here; a null array
                    // of another element type, such as int[], stays null, where Unity's serializer
                    // gives an empty one.
                    if (ft.IsArray && IsObjectType(ft.GetElementType())) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                    else if (ft == typeof(GameObject)) f.SetValue(c, Child(c, f.Name).gameObject);
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract && !filling.Contains(ft))
                    {
                        var child = Child(c, f.Name);
                        f.SetValue(c, typeof(Transform).IsAssignableFrom(ft) ? child.gameObject.AddRaw(ft) : child.gameObject.AddComponent(ft));
                    }
                }
            }
            finally { filling.Pop(); }
        }

        static bool IsObjectType(Type t) => t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t);

        static Transform Child(Component owner, string name)
        {
            var go = new GameObject(name);
            if (owner.transform is RectTransform) go.AddRaw(typeof(RectTransform));
            go.transform.SetParent(owner.transform, false);
            return go.transform;
        }
    }
}

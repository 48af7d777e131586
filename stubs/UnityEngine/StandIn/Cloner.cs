// Stand-in for Unity's Instantiate: clones the hierarchy and points references inside it at the clone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    internal static class Cloner
    {
        public static Object Clone(Object original, Transform parent, bool worldPositionStays, Action<Transform> place = null)
        {
            var sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            // Anything that is neither a GameObject nor a component comes back as the same object,
            // unlike Unity, which makes a copy of a material, ScriptableObject or other asset.
            if (sourceGo == null) return original;
            var map = new Dictionary<Object, Object>();
            var root = CloneTree(sourceGo, map);
            root.name = sourceGo.name + "(Clone)";
            root.transform.SetParent(parent, worldPositionStays);
            place?.Invoke(root.transform);
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
                CopyFields((Component)pair.Key, (Component)pair.Value, map);
            foreach (var t in root.transform.SelfAndDescendants().ToList())
                if (t.gameObject.activeInHierarchy)
                    foreach (var b in t.gameObject.components.OfType<Behaviour>().ToList()) b.Activate();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) go.SetActive(false);
            map[source] = go;
            foreach (var c in source.components)
            {
                var copy = go.AddRawSingle(c.GetType());
                if (c is Behaviour b) ((Behaviour)copy).enabledRaw = b.enabled;
                map[c] = copy;
            }
            var st = source.transform; var t = go.transform;
            t.localPosition = st.localPosition; t.localRotation = st.localRotation; t.localScale = st.localScale;
            foreach (var child in st.Children)
                CloneTree(child.gameObject, map).transform.SetParent(t, false);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            foreach (var f in Placeholders.SerializedFields(from.GetType()))
                f.SetValue(to, Remap(f.GetValue(from), map));
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case Array a:
                    var arr = (Array)a.Clone();
                    for (int i = 0; i < arr.Length; i++) arr.SetValue(Remap(arr.GetValue(i), map), i);
                    return arr;
                case IList list when value.GetType().IsGenericType:
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list) copy.Add(Remap(item, map));
                    return copy;
                // Other values are shared rather than copied, so an instance of a serialized plain
                // class is one object for both the original and the clone, where Unity copies it
                // by value.
                default: return value;
            }
        }
    }
}

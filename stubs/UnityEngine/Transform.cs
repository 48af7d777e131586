// Stand-in for UnityEngine.Transform: parenting with local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        Transform parentT;
        internal readonly List<Transform> Children = new List<Transform>();

        public Vector3 localPosition { get; set; } = Vector3.zero;
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get => parentT; set => SetParent(value); }
        public Transform root => parentT == null ? this : parentT.root;
        public int childCount => Children.Count;

        public Vector3 position
        {
            get => parentT == null ? localPosition : parentT.TransformPoint(localPosition);
            set => localPosition = parentT == null ? value : parentT.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parentT == null ? localRotation : parentT.rotation * localRotation;
            set => localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value;
        }

        public Vector3 lossyScale => parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale);

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
        public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

        public Vector3 TransformPoint(Vector3 p) => position + rotation * Vector3.Scale(lossyScale, p);

        public Vector3 InverseTransformPoint(Vector3 p)
        {
            var s = lossyScale;
            var v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
        }

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (parentT == p) return;
            Vector3 pos = position; Quaternion rot = rotation;
            parentT?.Children.Remove(this);
            parentT = p;
            p?.Children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }

        public void SetPositionAndRotation(Vector3 position, Quaternion rotation)
        {
            this.position = position;
            this.rotation = rotation;
        }

        public void Rotate(float x, float y, float z) => Rotate(new Vector3(x, y, z));

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void LookAt(Vector3 worldPosition)
        {
            var dir = worldPosition - position;
            if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
        }

        /// <summary>
        /// Out of range, this throws ArgumentOutOfRangeException from the list, while Unity's
        /// GetChild throws a UnityException.
        /// </summary>
        public Transform GetChild(int index) => Children[index];

        /// <summary>Finds a descendant by a slash-separated path of names, active or not.</summary>
        public Transform Find(string path)
        {
            var t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.FindChild(part);
                if (t == null) return null;
            }
            return t;
        }

        internal Transform FindChild(string name) => Children.FirstOrDefault(c => c.name == name);

        public IEnumerator GetEnumerator() => Children.ToList().GetEnumerator();

        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (var c in Children.ToList())
                foreach (var d in c.SelfAndDescendants()) yield return d;
        }

        /// <summary>Swaps this transform for another kind (a RectTransform), keeping place and children.</summary>
        internal void ReplaceWith(Transform other)
        {
            var go = gameObject;
            other.localPosition = localPosition; other.localRotation = localRotation; other.localScale = localScale;
            if (parentT != null) parentT.Children[parentT.Children.IndexOf(this)] = other;
            other.parentT = parentT;
            foreach (var c in Children) { c.parentT = other; other.Children.Add(c); }
            Children.Clear();
            go.components[go.components.IndexOf(this)] = other;
            other.gameObject = go;
            go.transform = other;
            destroyed = true;
        }
    }

    /// <summary>
    /// This adds nothing to Transform, unlike Unity's RectTransform, which adds anchors, pivot,
    /// size and anchored position.
    /// </summary>
    public class RectTransform : Transform
    {
    }
}

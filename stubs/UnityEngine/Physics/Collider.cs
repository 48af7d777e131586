// Stand-in for UnityEngine.Collider and BoxCollider: world bounds from place, scale and size.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        [field: SerializeField] public bool enabled { get; set; } = true;
        [field: SerializeField] public bool isTrigger { get; set; }

        /// <summary>The axis-aligned box around the shape, as placed, turned and scaled by its transform.</summary>
        public Bounds bounds
        {
            get
            {
                var t = transform;
                var e = Vector3.Scale(LocalSize, t.lossyScale) * 0.5f;
                var r = t.rotation;
                Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
                var extents = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                                          Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                                          Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(t.TransformPoint(LocalCenter), extents * 2f);
            }
        }

        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;

        /// <summary>Takes part in physics: enabled, not destroyed, on an active object.</summary>
        internal bool Live => enabled && !destroyed && gameObject != null && gameObject.activeInHierarchy;
    }

    public class BoxCollider : Collider
    {
        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public Vector3 size { get; set; } = Vector3.one;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }
}

// Stand-in for UnityEngine.Physics, Ray, RaycastHit and Collision: rays tested against collider bounds.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Physics
    {
        /// <summary>
        /// This is fixed at the default value here, while Unity's Physics.gravity can also be set.
        /// </summary>
        public static Vector3 gravity => new Vector3(0f, -9.81f, 0f);

        /// <summary>The nearest solid collider the ray enters within maxDistance; triggers and colliders it starts in are missed.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default;
            bool found = false;
            foreach (var c in Simulation.Colliders())
            {
                // Unity's Raycast hits triggers by default, since queriesHitTriggers is true; this
                // stub always skips them.
                if (c.isTrigger || !Slab(ray, c.bounds, out float distance)) continue;
                if (distance > maxDistance || (found && distance >= hitInfo.distance)) continue;
                hitInfo = new RaycastHit(c, ray.origin + ray.direction * distance, distance);
                found = true;
            }
            return found;
        }

        /// <summary>The colliders whose bounds overlap the box (its orientation is not used: bounds are axis-aligned).</summary>
        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation = default)
        {
            var box = new Bounds(center, halfExtents * 2f);
            var hits = new System.Collections.Generic.List<Collider>();
            foreach (var c in Simulation.Colliders())
            {
                if (c.bounds.Intersects(box)) hits.Add(c);
            }
            return hits.ToArray();
        }

        static bool Slab(Ray ray, Bounds b, out float distance)
        {
            distance = 0f;
            Vector3 o = ray.origin, d = ray.direction, lo = b.min, hi = b.max;
            float tMin = float.NegativeInfinity, tMax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float loi = i == 0 ? lo.x : i == 1 ? lo.y : lo.z, hii = i == 0 ? hi.x : i == 1 ? hi.y : hi.z;
                if (Math.Abs(di) < 1e-8f)
                {
                    if (oi < loi || oi > hii) return false;
                    continue;
                }
                float t1 = (loi - oi) / di, t2 = (hii - oi) / di;
                if (t1 > t2) (t1, t2) = (t2, t1);
                if (t1 > tMin) { tMin = t1; axis = i; }
                if (t2 < tMax) tMax = t2;
                if (tMin > tMax) return false;
            }
            if (axis < 0 || tMin < 0f) return false;
            distance = tMin;
            return true;
        }
    }

    public struct Ray
    {
        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }

        public Vector3 origin { get; }
        public Vector3 direction { get; }
    }

    public struct RaycastHit
    {
        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            this.collider = collider; this.point = point; this.distance = distance;
        }

        public Collider collider { get; }
        public Vector3 point { get; }
        internal float distance { get; }
    }

    public class Collision
    {
        /// <summary>
        /// The other collider is dropped here, whereas Unity's Collision carries the collider,
        /// contacts and relative velocity.
        /// </summary>
        internal Collision(Collider other) { }
    }
}

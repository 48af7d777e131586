// Stand-in for PathCreation's VertexPath: a Bezier path sampled into vertices, queried by distance along it in its transform's space.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public class VertexPath
    {
        /// <summary>Length of the path in the creator's local units.</summary>
        public readonly float length;

        readonly Transform transform;
        readonly Vector3[] localPoints, localTangents, localNormals;
        /// <summary>Each vertex's distance along the path as a fraction of the length.</summary>
        readonly float[] times;

        internal VertexPath(BezierPath bezierPath, Transform transform)
        {
            this.transform = transform;
            var points = new List<Vector3>();
            var tangents = new List<Vector3>();
            for (int segment = 0; segment < bezierPath.NumSegments; segment++)
            {
                var p = bezierPath.GetPointsInSegment(segment);
                var netLength = (p[1] - p[0]).magnitude + (p[2] - p[1]).magnitude + (p[3] - p[2]).magnitude;
                int steps = Math.Max(10, (int)Math.Ceiling(netLength * 4)); // a vertex at least every quarter unit
                for (int k = segment == 0 ? 0 : 1; k <= steps; k++)
                {
                    float t = k / (float)steps;
                    points.Add(Cubic(p, t));
                    tangents.Add(Derivative(p, t).normalized);
                }
            }
            int n = points.Count;
            localPoints = points.ToArray();
            times = new float[n];
            var cumulative = new float[n];
            for (int i = 1; i < n; i++) cumulative[i] = cumulative[i - 1] + (localPoints[i] - localPoints[i - 1]).magnitude;
            length = cumulative[n - 1];
            for (int i = 0; i < n; i++) times[i] = length > 0 ? cumulative[i] / length : 0;
            for (int i = 0; i < n; i++)
                if (tangents[i] == Vector3.zero) tangents[i] = (localPoints[Math.Min(i + 1, n - 1)] - localPoints[Math.Max(i - 1, 0)]).normalized;
            localTangents = tangents.ToArray();
            localNormals = RotationMinimisingNormals(localPoints, tangents);
        }

        public Vector3 GetPointAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            var (prev, next, between) = Locate(dst, endOfPathInstruction);
            return Vector3.Lerp(GetPoint(prev), GetPoint(next), between);
        }

        /// <summary>Facing along the path, with its normal as up, in world space.</summary>
        public Quaternion GetRotationAtDistance(float dst, EndOfPathInstruction endOfPathInstruction = EndOfPathInstruction.Loop)
        {
            var (prev, next, between) = Locate(dst, endOfPathInstruction);
            var direction = Vector3.Lerp(localTangents[prev], localTangents[next], between);
            var normal = Vector3.Lerp(localNormals[prev], localNormals[next], between);
            return Quaternion.LookRotation(transform.rotation * direction, transform.rotation * normal);
        }

        /// <summary>The distance along the path of its point closest to a world point.</summary>
        public float GetClosestDistanceAlongPath(Vector3 worldPoint)
        {
            float minSqrDst = float.MaxValue, closest = 0;
            for (int i = 0; i + 1 < localPoints.Length; i++)
            {
                Vector3 a = GetPoint(i), ab = GetPoint(i + 1) - a;
                float along = ab.sqrMagnitude > 0 ? Mathf.Clamp01(Vector3.Dot(worldPoint - a, ab) / ab.sqrMagnitude) : 0;
                float sqrDst = (a + ab * along - worldPoint).sqrMagnitude;
                if (sqrDst < minSqrDst)
                {
                    minSqrDst = sqrDst;
                    closest = Mathf.Lerp(times[i], times[i + 1], along) * length;
                }
            }
            return closest;
        }

        /// <summary>The vertices either side of a distance and the fraction of the way between them.</summary>
        (int prev, int next, float between) Locate(float dst, EndOfPathInstruction endOfPathInstruction)
        {
            float t = length > 0 ? dst / length : 0;
            switch (endOfPathInstruction)
            {
                case EndOfPathInstruction.Loop:
                    if (t < 0) t += (float)Math.Ceiling(Math.Abs(t));
                    t %= 1;
                    break;
                case EndOfPathInstruction.Reverse:
                    t = Math.Abs(t) % 2;
                    if (t > 1) t = 2 - t;
                    break;
                default:
                    t = Mathf.Clamp01(t);
                    break;
            }
            // the vertices either side of t, by bisection
            int prev = 0, next = times.Length - 1;
            while (next - prev > 1)
            {
                int mid = (prev + next) / 2;
                if (t <= times[mid]) next = mid; else prev = mid;
            }
            var between = times[next] > times[prev] ? (t - times[prev]) / (times[next] - times[prev]) : 0;
            return (prev, next, between);
        }

        /// <summary>The normal at a vertex, in world space.</summary>
        public Vector3 GetNormal(int index) => transform.rotation * localNormals[index];

        /// <summary>A vertex in world space: rotated, scaled by the average scale (the library supports uniform scales only) and moved.</summary>
        Vector3 GetPoint(int index)
        {
            var s = transform.lossyScale;
            return transform.rotation * (localPoints[index] * ((s.x + s.y + s.z) / 3)) + transform.position;
        }

        static Vector3 Cubic(Vector3[] p, float t)
        {
            float u = 1 - t;
            return u * u * u * p[0] + 3 * u * u * t * p[1] + 3 * u * t * t * p[2] + t * t * t * p[3];
        }

        static Vector3 Derivative(Vector3[] p, float t)
        {
            float u = 1 - t;
            return 3 * u * u * (p[1] - p[0]) + 6 * u * t * (p[2] - p[1]) + 3 * t * t * (p[3] - p[2]);
        }

        /// <summary>Normals carried along the path by double reflection, starting square to the path's up, as the library does in 3D.</summary>
        static Vector3[] RotationMinimisingNormals(Vector3[] points, List<Vector3> tangents)
        {
            Vector3 min = points[0], max = points[0];
            foreach (var p in points)
            {
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            var size = max - min;
            var rotationAxis = size.z > size.y ? Vector3.up : -Vector3.forward;
            var normals = new Vector3[points.Length];
            normals[0] = Vector3.Cross(rotationAxis, tangents[0]).normalized;
            for (int i = 1; i < points.Length; i++)
            {
                var offset = points[i] - points[i - 1];
                float sqrDst = offset.sqrMagnitude;
                var r = rotationAxis;
                var t = tangents[i - 1];
                if (sqrDst > 0)
                {
                    r = rotationAxis - offset * 2 / sqrDst * Vector3.Dot(offset, rotationAxis);
                    t = tangents[i - 1] - offset * 2 / sqrDst * Vector3.Dot(offset, tangents[i - 1]);
                }
                var v2 = tangents[i] - t;
                float c2 = Vector3.Dot(v2, v2);
                var finalRot = c2 > 0 ? r - v2 * 2 / c2 * Vector3.Dot(v2, r) : r;
                normals[i] = Vector3.Cross(finalRot, tangents[i]).normalized;
                rotationAxis = finalRot;
            }
            return normals;
        }
    }
}

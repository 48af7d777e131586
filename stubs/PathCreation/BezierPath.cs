// Stand-in for PathCreation's BezierPath: cubic Bezier segments through anchor points, with control points set automatically as the library does.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathCreation
{
    public class BezierPath
    {
        /// <summary>
        /// Control points are always placed automatically at a fixed 0.3 length in this stub,
        /// unlike PathCreation, whose control mode and auto control length can be changed.
        /// </summary>
        const float AutoControlLength = .3f;

        /// <summary>Anchor, control, control, anchor, ...; a closed path ends with the two controls back to the first anchor.</summary>
        readonly List<Vector3> points;
        /// <summary>
        /// Whether the path is closed is fixed when it is built in this stub, unlike PathCreation,
        /// whose IsClosed property can be set later to add or remove the closing segment.
        /// </summary>
        readonly bool isClosed;

        /// <summary>A path through the points (at least 2), with control points placed automatically.</summary>
        public BezierPath(IEnumerable<Vector3> points, bool isClosed = false, PathSpace space = PathSpace.xyz)
        {
            var anchors = points.ToArray();
            if (anchors.Length < 2) throw new System.ArgumentException("Path requires at least 2 anchor points.");
            this.isClosed = isClosed;
            this.points = new List<Vector3>();
            foreach (var a in anchors)
            {
                if (this.points.Count > 0) { this.points.Add(Vector3.zero); this.points.Add(Vector3.zero); }
                this.points.Add(a);
            }
            if (isClosed) { this.points.Add(Vector3.zero); this.points.Add(Vector3.zero); }
            AutoSetAllControlPoints();
        }

        /// <summary>A path through the transforms' positions.</summary>
        public BezierPath(IEnumerable<Transform> transforms, bool isClosed = false, PathSpace space = PathSpace.xyz)
            : this(transforms.Select(t => t.position), isClosed, space) { }

        /// <summary>The library's default path: an S-curve 4 units wide around the centre.</summary>
        internal BezierPath(Vector3 centre)
        {
            points = new List<Vector3>
            {
                centre + Vector3.left * 2, centre + Vector3.left + Vector3.up * .5f,
                centre + Vector3.right - Vector3.up * .5f, centre + Vector3.right * 2,
            };
        }

        public int NumSegments => points.Count / 3;

        int NumAnchorPoints => isClosed ? points.Count / 3 : (points.Count + 2) / 3;

        /// <summary>The four points of a segment: anchor, control, control, anchor.</summary>
        internal Vector3[] GetPointsInSegment(int segmentIndex)
        {
            int i = segmentIndex * 3;
            return new[] { points[i], points[i + 1], points[i + 2], points[LoopIndex(i + 3)] };
        }

        int LoopIndex(int i) => (i + points.Count) % points.Count;

        void AutoSetAllControlPoints()
        {
            if (NumAnchorPoints > 2)
                for (int i = 0; i < points.Count; i += 3) AutoSetAnchorControlPoints(i);
            AutoSetStartAndEndControls();
        }

        /// <summary>Places an anchor's controls along the line perpendicular to its angle's bisector, at 0.3 of the distance to each neighbour.</summary>
        void AutoSetAnchorControlPoints(int anchorIndex)
        {
            var anchor = points[anchorIndex];
            var dir = Vector3.zero;
            var neighbourDistances = new float[2];
            if (anchorIndex - 3 >= 0 || isClosed)
            {
                var offset = points[LoopIndex(anchorIndex - 3)] - anchor;
                dir += offset.normalized;
                neighbourDistances[0] = offset.magnitude;
            }
            if (anchorIndex + 3 < points.Count || isClosed)
            {
                var offset = points[LoopIndex(anchorIndex + 3)] - anchor;
                dir -= offset.normalized;
                neighbourDistances[1] = -offset.magnitude;
            }
            dir.Normalize();
            for (int i = 0; i < 2; i++)
            {
                int controlIndex = anchorIndex + i * 2 - 1;
                if ((controlIndex >= 0 && controlIndex < points.Count) || isClosed)
                    points[LoopIndex(controlIndex)] = anchor + dir * neighbourDistances[i] * AutoControlLength;
            }
        }

        void AutoSetStartAndEndControls()
        {
            if (isClosed)
            {
                if (NumAnchorPoints == 2)
                {
                    var dirAnchorAToB = (points[3] - points[0]).normalized;
                    var dstBetweenAnchors = (points[0] - points[3]).magnitude;
                    var perp = Vector3.Cross(dirAnchorAToB, Vector3.up);
                    points[1] = points[0] + perp * dstBetweenAnchors / 2f;
                    points[5] = points[0] - perp * dstBetweenAnchors / 2f;
                    points[2] = points[3] + perp * dstBetweenAnchors / 2f;
                    points[4] = points[3] - perp * dstBetweenAnchors / 2f;
                }
                else
                {
                    AutoSetAnchorControlPoints(0);
                    AutoSetAnchorControlPoints(points.Count - 3);
                }
            }
            else if (NumAnchorPoints == 2)
            {
                points[1] = points[0] + (points[3] - points[0]) * .25f;
                points[2] = points[3] + (points[0] - points[3]) * .25f;
            }
            else
            {
                points[1] = (points[0] + points[2]) * .5f;
                points[points.Count - 2] = (points[points.Count - 1] + points[points.Count - 3]) * .5f;
            }
        }
    }
}

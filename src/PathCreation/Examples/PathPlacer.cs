/*
 * Fills the holder with prefab copies spaced evenly along the creator's path, replacing its old
 * children, whenever PathUpdated runs with a path set; it also runs in edit mode.
 */
using UnityEngine;

namespace PathCreation.Examples
{
    [ExecuteInEditMode]
    public class PathPlacer : PathSceneTool
    {
        public GameObject prefab;
        public GameObject holder;
        public float spacing = 3;
        const float minSpacing = .1f;

        void Generate()
        {
            if (pathCreator != null && prefab != null && holder != null)
            {
                DestroyObjects();

                VertexPath path = pathCreator.path;

                // Stored back clamped so the loop always advances; a length of 10 with spacing 3
                // places copies at 0, 3, 6 and 9.
                spacing = Mathf.Max(minSpacing, spacing);
                float dst = 0;

                while (dst < path.length)
                {
                    Vector3 point = path.GetPointAtDistance(dst);
                    Quaternion rot = path.GetRotationAtDistance(dst);
                    Instantiate(prefab, point, rot, holder.transform);
                    dst += spacing;
                }
            }
        }

        void DestroyObjects()
        {
            int numChildren = holder.transform.childCount;
            // Backwards, since each immediate destroy shifts the indices of later children.
            for (int i = numChildren - 1; i >= 0; i--)
            {
                DestroyImmediate(holder.transform.GetChild(i).gameObject, false);
            }
        }

        protected override void PathUpdated()
        {
            if (pathCreator != null)
            {
                Generate();
            }
        }
    }
}

using UnityEngine;

namespace PathCreation.Examples
{
    /// <summary>
    /// Lets the path update hook run in the editor, not only in play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class PathPlacer : PathSceneTool
    {
        public GameObject prefab;
        public GameObject holder;
        public float spacing = 3;
        /// <summary>
        /// Const, so it never shows in the Inspector.
        /// </summary>
        const float minSpacing = .1f;

        void Generate()
        {

        }

        void DestroyObjects()
        {

        }

        protected override void PathUpdated()
        {
            // Nothing is placed while pathCreator is unset.
            if (pathCreator != null)
            {
                Generate();
            }
        }
    }
}

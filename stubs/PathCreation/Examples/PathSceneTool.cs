// Stand-in for PathCreation's PathSceneTool: the base of scene tools that rebuild something from a path when asked.
using UnityEngine;

namespace PathCreation.Examples
{
    [ExecuteInEditMode]
    public abstract class PathSceneTool : MonoBehaviour
    {
        public PathCreator pathCreator;

        /// <summary>What the library's editor calls when the path changes.</summary>
        public void TriggerUpdate()
        {
            PathUpdated();
        }

        protected abstract void PathUpdated();
    }
}

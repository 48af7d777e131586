using PathCreation;
using UnityEngine;

namespace PathCreation.Examples
{
    /// <summary>
    /// Unity adds a PathCreator whenever this component is added.
    /// </summary>
    [RequireComponent(typeof(PathCreator))]
    public class GeneratePathExample : MonoBehaviour
    {
        public bool closedLoop;
        public Transform[] waypoints;

        void Start()
        {
            if (waypoints.Length > 0)
            {
                // A new bezier path through the waypoints, given to the creator.
                BezierPath bezierPath = new BezierPath(waypoints, closedLoop, PathSpace.xyz);
                GetComponent<PathCreator>().bezierPath = bezierPath;
            }
        }
    }
}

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
        }
    }
}

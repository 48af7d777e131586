using UnityEngine;

namespace PathCreation.Examples
{
    public class PathFollower : MonoBehaviour
    {
        public PathCreator pathCreator;
        public EndOfPathInstruction endOfPathInstruction;
        public float speed;
        /// <summary>
        /// Private, so Unity does not serialize it.
        /// </summary>
        float distanceTravelled;

        void Start()
        {
        }

        void Update()
        {
        }

        void OnPathChanged()
        {
        }
    }
}

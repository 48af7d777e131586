using UnityEngine;

namespace PathCreation.Examples
{
    public class PathSpawner : MonoBehaviour
    {
        /// <summary>
        /// Typed prefab fields, so the Inspector accepts only objects with these components.
        /// </summary>
        public PathCreator pathPrefab;
        public PathFollower followerPrefab;
        public Transform[] spawnPoints;

        void Start()
        {
        }
    }
}

// Stand-in for UnityEngine.AI.NavMeshAgent: no mesh, the agent walks straight to its destination at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath;

        [field: SerializeField] public float speed { get; set; } = 3.5f;

        /// <summary>The whole world is the mesh while the agent is on.</summary>
        public bool isOnNavMesh => isActiveAndEnabled;

        /// <summary>With no destination set, where the agent stands.</summary>
        public Vector3 destination { get => hasPath ? target : transform.position; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }

        internal void Step(float dt)
        {
            if (!isActiveAndEnabled || !hasPath) return;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * dt);
        }
    }
}

// Stand-in for UnityEngine.Rigidbody: velocity, forces and gravity integrated once a frame.
namespace UnityEngine
{
    public enum ForceMode { VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        Vector3 acceleration, velocityChange;

        public Vector3 velocity { get; set; }
        [field: SerializeField] public bool isKinematic { get; set; }
        [field: SerializeField] public bool useGravity { get; set; } = true;

        public Vector3 position { get => transform.position; set => transform.position = value; }
        public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

        /// <summary>Held until the next physics step, as Unity applies forces there.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (mode == ForceMode.VelocityChange) velocityChange += force;
            else acceleration += force;
        }

        /// <summary>One step: forces and gravity into velocity, velocity into position; lands on a solid top.</summary>
        internal void Step(float dt)
        {
            var a = acceleration; var dv = velocityChange;
            acceleration = velocityChange = Vector3.zero;
            if (isKinematic) return;
            velocity += dv + a * dt + (useGravity ? Physics.gravity * dt : Vector3.zero);
            var body = GetComponent<Collider>();
            bool solid = body != null && body.Live && !body.isTrigger;
            float bottomBefore = solid ? body.bounds.min.y : 0f;
            transform.position += velocity * dt;
            if (solid && velocity.y <= 0f && StandIn.Simulation.Land(body, bottomBefore))
                velocity = new Vector3(velocity.x, 0f, velocity.z);
        }
    }
}

// Stand-in for UnityEngine.CharacterController: moves its transform and stands it on the solid collider below.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    [Flags]
    public enum CollisionFlags { None = 0, Below = 4 }

    public class CharacterController : Collider
    {
        float fallSpeed;

        [field: SerializeField] public Vector3 center { get; set; }
        [field: SerializeField] public float radius { get; set; } = 0.5f;
        [field: SerializeField] public float height { get; set; } = 2f;
        [field: SerializeField] public bool detectCollisions { get; set; } = true;
        public bool isGrounded { get; private set; }

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f);

        /// <summary>Moves by the motion, then stands on a solid top within the skin (or passed on the way down).</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            if (!Live) return CollisionFlags.None;
            float bottomBefore = bounds.min.y;
            transform.position += motion;
            isGrounded = Simulation.Land(this, bottomBefore);
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        /// <summary>Moves by the speed each second on x/z, falling with gravity until grounded.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            if (!Live) return false;
            if (isGrounded) fallSpeed = 0f;
            fallSpeed += Physics.gravity.y * Time.deltaTime;
            Move(new Vector3(speed.x, 0f, speed.z) * Time.deltaTime + new Vector3(0f, fallSpeed * Time.deltaTime, 0f));
            if (isGrounded) fallSpeed = 0f;
            return isGrounded;
        }
    }
}

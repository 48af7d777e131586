// Stand-in for Cinemachine's CinemachineVirtualCamera: each LateUpdate it sits at its Follow target plus the body's offset and faces its LookAt target.
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineVirtualCamera : MonoBehaviour
    {
        CinemachineTransposer body;

        public Transform Follow { get; set; }
        public Transform LookAt { get; set; }

        /// <summary>The body (a CinemachineTransposer, as a new virtual camera has) if it is a T, else null.</summary>
        public T GetCinemachineComponent<T>() where T : CinemachineComponentBase => Body() as T;

        CinemachineTransposer Body()
        {
            if (body == null) body = GetComponent<CinemachineTransposer>() ?? gameObject.AddComponent<CinemachineTransposer>();
            return body;
        }

        void LateUpdate()
        {
            if (Follow != null) transform.position = Follow.position + Body().m_FollowOffset;
            if (LookAt != null && LookAt.position != transform.position) transform.rotation = Quaternion.LookRotation(LookAt.position - transform.position);
        }
    }
}

// Stand-in for Cinemachine's CinemachineTransposer: the body that keeps the camera at an offset from its Follow target (no damping here).
using UnityEngine;

namespace Cinemachine
{
    public class CinemachineTransposer : CinemachineComponentBase
    {
        public Vector3 m_FollowOffset = Vector3.back * 10f;
        public float m_XDamping = 1f;
        public float m_YDamping = 1f;
        public float m_ZDamping = 1f;
    }
}

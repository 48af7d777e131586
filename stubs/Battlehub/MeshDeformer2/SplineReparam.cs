// Stand-in for Battlehub MeshDeformer2's SplineReparam component (held as a field only).
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public class SplineReparam : MonoBehaviour
    {
    }
}

// Stand-in for Battlehub MeshDeformer2's SplineFollow component (held as a field only).
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    public class SplineFollow : MonoBehaviour
    {
    }
}

/*
 * Data holders pairing a GameObject with a Mesh, and a Mesh with a Matrix4x4.
 */
using UnityEngine;

namespace Battlehub.MeshTools
{
    public class CombineResult
    {
        public GameObject GameObject;
        public Mesh Mesh;
    }

    public class MeshTransform
    {
        public Mesh Mesh;
        public Matrix4x4 Transform;
    }
}

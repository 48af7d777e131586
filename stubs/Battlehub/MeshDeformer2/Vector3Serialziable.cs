// Stand-in for Battlehub's Vector3Serialziable: a Vector3 kept as three serializable floats.
using System;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    [Serializable]
    public struct Vector3Serialziable
    {
        public float X;
        public float Y;
        public float Z;

        public static implicit operator Vector3Serialziable(Vector3 v) => new Vector3Serialziable { X = v.x, Y = v.y, Z = v.z };
    }
}

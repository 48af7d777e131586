/*
 * Serializable struct holding a vector thickness value with two floats, T1 and T2.
 */
using System;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    [Serializable]
    public struct Thickness
    {
        public Vector3Serialziable Data;
        public static readonly Thickness Null;

        public float T1;
        public float T2;

        public Thickness(Vector3 data, float t1, float t2)
        {
            // This assignment relies on an implicit conversion from Vector3 to the field's type.
            Data = data;
            T1 = t1;
            T2 = t2;
        }
    }
}

/*
 * Serializable struct holding a float twist value with two floats, T1 and T2.
 */
using System;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    [Serializable]
    public struct Twist
    {
        public float Data;
        /// <summary>
        /// Never assigned, so it keeps the default value, with every field zero.
        /// </summary>
        public static readonly Twist Null;

        public float T1;
        public float T2;

        public Twist(float data, float t1, float t2)
        {
            Data = data;
            T1 = t1;
            T2 = t2;
        }
    }
}

/*
 * Groups the twist, thickness and wrap values for one control point into a single serializable
 * value type.
 */
using System;
using UnityEngine;

namespace Battlehub.MeshDeformer2
{
    [Serializable]
    public struct ControlPointSetting
    { 
        public Twist Twist;
        public Thickness Thickness;

        public Wrap Wrap;

        public ControlPointSetting(Twist twist, Thickness thickness, Wrap wrap)
        {
            Twist = twist;
            Thickness = thickness;
            Wrap = wrap;
        }
    }
}

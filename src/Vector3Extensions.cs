using UnityEngine;

/// <summary>
/// Copies of a vector with one component replaced.
/// </summary>
public static class Vector3Extensions
{
    public static Vector3 SetX(this Vector3 v, float x)
    {
        v.x = x;
        return v;
    }

    public static Vector3 SetZ(this Vector3 v, float z)
    {
        v.z = z;
        return v;
    }
}

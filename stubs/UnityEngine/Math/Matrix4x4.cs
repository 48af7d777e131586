// Stand-in for UnityEngine.Matrix4x4: the type only (no code reads its values).
namespace UnityEngine
{
    public struct Matrix4x4
    {
    }
}

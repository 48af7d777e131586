// Stand-in for PathCreation's PathSpace: the space a path lives in (only full 3D here).
namespace PathCreation
{
    public enum PathSpace
    {
        xyz,
    }
}

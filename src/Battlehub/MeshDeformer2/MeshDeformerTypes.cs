/*
 * Enums for axis, control-point mode and extend action, plus a delegate receiving a changed
 * control point's index.
 */
namespace Battlehub.MeshDeformer2
{
    public enum Axis
    {
        X,
        Y,
        Z,
    }

    public delegate void ControlPointChanged(int pointIndex);

    public enum ControlPointMode
    {
        Free,
        Aligned,
        Mirrored,
    }

    public enum ExtendAction
    {
        Append,
        Prepend,
        Insert,
    }
}

/*
 * Handle types: a drawable interface, the axes a handle acts on, and pivot-rotation space with its
 * change callback.
 */
namespace Battlehub.RTHandles
{
    public interface IGL
    {
        void Draw();
    }

    public enum RuntimeHandleAxis
    {
        /// <summary>
        /// None comes first, so an unset RuntimeHandleAxis field holds None.
        /// </summary>
        None,
        X,
        Y,
        Z,
        XY,
        XZ,
        YZ,
        Screen,
        Free,
    }

    public enum RuntimePivotRotation
    {
        Local,
        Global,
    }

    public delegate void RuntimePivotRotationChanged();
}

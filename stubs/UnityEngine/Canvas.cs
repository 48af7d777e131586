// Stand-in for UnityEngine.Canvas: the root a UI hangs under; nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour { }
}

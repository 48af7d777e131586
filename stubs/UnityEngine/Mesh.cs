// Stand-in for UnityEngine.Mesh: an asset the code only holds; nothing is drawn.
namespace UnityEngine
{
    public class Mesh : Object
    {
    }
}

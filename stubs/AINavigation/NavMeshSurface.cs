// Stand-in for Unity's NavMeshComponents NavMeshSurface: the stand-in's agents walk straight over the whole world, so there is nothing to bake.
namespace UnityEngine.AI
{
    public class NavMeshSurface : MonoBehaviour
    {
        public void BuildNavMesh() { }
    }
}

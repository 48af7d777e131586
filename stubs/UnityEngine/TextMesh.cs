// Stand-in for UnityEngine.TextMesh: 3D text that only holds what it shows.
namespace UnityEngine
{
    public class TextMesh : Component
    {
        [field: SerializeField] public string text { get; set; } = "";
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }
}

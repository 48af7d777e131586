// Stand-in for UnityEngine.SpriteRenderer: nothing is drawn, it holds its colour.
namespace UnityEngine
{
    public class SpriteRenderer : Renderer
    {
        [field: SerializeField] public Color color { get; set; } = Color.white;
    }
}

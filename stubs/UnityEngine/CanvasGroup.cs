// Stand-in for UnityEngine.CanvasGroup: the alpha a UI subtree is drawn with; nothing is drawn.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}

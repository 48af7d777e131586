// Stand-in for UnityEngine.Camera: nothing is rendered, it only holds its target texture.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }
    }
}

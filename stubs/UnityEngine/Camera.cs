// Stand-in for UnityEngine.Camera: nothing is rendered, it only holds its target texture.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public RenderTexture targetTexture { get; set; }

        /// <summary>The first enabled camera tagged "MainCamera".</summary>
        public static Camera main => System.Array.Find(FindObjectsOfType<Camera>(), c => c.isActiveAndEnabled && c.CompareTag("MainCamera"));
    }
}

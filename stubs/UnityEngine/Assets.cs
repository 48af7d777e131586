// Stand-in for Unity's asset types: blank placeholders that only hold their values.
namespace UnityEngine
{
    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        public RenderTexture(int width, int height, int depth) { }

        public void Release() { }
    }
}

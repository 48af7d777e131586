// Stand-in for UnityEngine.Renderer, MeshRenderer and TrailRenderer: nothing is drawn, they only hold their materials.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] List<Material> m_Materials = new List<Material>();

        [field: SerializeField] public bool enabled { get; set; } = true;

        /// <summary>The first material; a blank one is made if the renderer has none.</summary>
        public Material material
        {
            get
            {
                if (m_Materials.Count == 0) m_Materials.Add(new Material());
                return m_Materials[0];
            }
            set
            {
                if (m_Materials.Count == 0) m_Materials.Add(value);
                else m_Materials[0] = value;
            }
        }

        public void GetSharedMaterials(List<Material> m)
        {
            m.Clear();
            m.AddRange(m_Materials);
        }
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer { }
}

// Stand-in for PathCreation's PathCreator: a component holding a Bezier path and the vertex path sampled from it in its transform's space.
using UnityEngine;

namespace PathCreation
{
    public class PathCreator : MonoBehaviour
    {
        [SerializeField] BezierPath bezier;
        VertexPath vertexPath;

        /// <summary>Raised when the path changes.</summary>
        public event System.Action pathUpdated;

        /// <summary>The path in world space; rebuilt when bezierPath is replaced.</summary>
        public VertexPath path => vertexPath ?? (vertexPath = new VertexPath(bezierPath, transform));

        /// <summary>A new creator holds the library's default curve: 4 units wide around its origin.</summary>
        public BezierPath bezierPath
        {
            get => bezier ?? (bezier = new BezierPath(Vector3.zero));
            set { bezier = value; vertexPath = null; pathUpdated?.Invoke(); }
        }
    }
}

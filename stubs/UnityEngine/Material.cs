// Stand-in for UnityEngine.Material and RenderSettings: colours and shader values are held, nothing is drawn.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Material, made without a shader; values are kept by name.
    /// </summary>
    public class Material : Object
    {
        readonly Dictionary<string, Vector4> values = new Dictionary<string, Vector4>();

        public Color color { get => values.TryGetValue("_Color", out var c) ? (Color)c : Color.white; set => SetColor("_Color", value); }

        public void SetColor(string name, Color value) => values[name] = value;

        public void SetVector(string name, Vector4 value) => values[name] = value;
    }

    public static class RenderSettings
    {
        static RenderSettings() { Engine.Resetting += () => skybox = null; }

        public static Material skybox { get; set; }
    }
}

// Stand-in for UnityEngine.Resources: assets handed in by path at start, loaded back by path.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        static Resources() { Engine.Resetting += assets.Clear; }

        /// <summary>Registers an asset under its Resources path (what the project's folders hold in Unity).</summary>
        internal static void Add(string path, Object asset) => assets[path] = asset;

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var a) ? a as T : null;

        public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;
    }
}

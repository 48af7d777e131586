// Stand-in for UnityEngine.Resources: assets handed in by path at start, loaded back by path.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        static Resources() { Engine.Resetting += assets.Clear; }

        /// <summary>
        /// The stand-in's way in for the game's start: registers an asset under its Resources path
        /// (what the project's folders hold in Unity). A GameObject leaves the scene and becomes a
        /// prefab: active, but nothing in it runs until it is instantiated.
        /// </summary>
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go) go.MakeAsset();
            assets[path] = asset;
        }

        public static T Load<T>(string path) where T : Object => assets.TryGetValue(path, out var a) ? a as T : null;

        public static Object Load(string path) => assets.TryGetValue(path, out var a) ? a : null;

        /// <summary>Loaded objects of the type: the scene's, inactive ones too, and the assets'.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var inAssets = assets.Values.OfType<GameObject>().SelectMany(g => g.GetComponentsInChildren<T>(true));
            return Object.FindObjectsOfType<T>(true).Concat(inAssets).ToArray();
        }
    }
}

// Stand-in for UnityEngine.SceneManagement: a scene is a name; loading destroys what is not kept and raises sceneLoaded.
using System;
using System.Linq;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        static Scene active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager() { Engine.Resetting += () => { active = default; sceneLoaded = null; }; }

        /// <summary>Like Unity, the load takes effect on the next frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => LoadSceneAsync(sceneName, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            var op = new AsyncOperation();
            Engine.Post(() =>
            {
                if (mode == LoadSceneMode.Single)
                    foreach (var root in Engine.Roots.Where(r => !r.dontDestroyOnLoad)) root.DestroyNow();
                active = new Scene { name = sceneName };
                Console.Out.WriteLine("Scene loaded: " + sceneName);
                sceneLoaded?.Invoke(active, mode);
                op.Complete();
            });
            return op;
        }
    }
}

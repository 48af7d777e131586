using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scene loader. A scene is the set of root objects that its name brings up; they are made
/// here when the scene has loaded.
/// </summary>
public class SceneChange
{
    public static SceneChange Instance { get; } = new SceneChange();

    public AsyncOperation SingleLoad(string sceneName)
    {
        return Load(sceneName, LoadSceneMode.Single);
    }

    public AsyncOperation Load(string sceneName, LoadSceneMode mode)
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
        return SceneManager.LoadSceneAsync(sceneName, mode);
    }

    private static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        switch (scene.name)
        {
            case Common.SceneName.BASE_SCENE:
                // The progress bar starts empty.
                new GameObject("Loading").AddComponent<LoadingPresenter>().transform.Find("_progress").GetComponent<Image>().fillAmount = 0f;
                new GameObject("Auth").AddComponent<AuthController>();
                new GameObject("Att").AddComponent<AttManager>();
#if DEBUG_MENU
                // The debug menu: its button stays on screen, its pages start hidden.
                var debugMenu = Object.Instantiate(Resources.Load<GameObject>("Prefab/DebugMenu"));
                debugMenu.name = "DebugMenu";
                Object.DontDestroyOnLoad(debugMenu);
                debugMenu.GetComponent<DebugMenu.MainMenu>().Init();
#endif
                break;
            // The main scene: loaded by the loading flow, reloaded from the home panel.
            case Constant.SceneName.Start:
            case "Main":
                new GameObject("InGameManager").AddComponent<InGameManager>();
                new GameObject("StageManager").AddComponent<StageManager>();
                new GameObject("CharacterManager").AddComponent<CharacterManager>();
                new GameObject("BlockManager").AddComponent<BlockManager>();
                new GameObject("CameraManager").AddComponent<CameraManager>();
                new GameObject("NavMeshManager").AddComponent<NavMeshManager>();
                new GameObject("ObjectPoolManager").AddComponent<ObjectPoolManager>();
                new GameObject("InGame").AddComponent<InGamePresenter>();
                break;
        }
    }
}

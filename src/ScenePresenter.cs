using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene on top of the ones already shown.
/// </summary>
public static class ScenePresenter
{
    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        return SceneChange.Instance.Load(sceneName, LoadSceneMode.Additive);
    }
}

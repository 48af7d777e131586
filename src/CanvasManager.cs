using UniRx;
using UnityEngine.SceneManagement;

/// <summary>
/// The main scene's screens: which stage is being raced, and going back home.
/// </summary>
public static class CanvasManager
{
    /// <summary>The stage being raced, or 0 at home.</summary>
    public static int GetStageID()
    {
        return InGameManager.IsCreated() && InGameManager.Instance.IsPlaying() ? GameService.Player.Info.CurrentStageNum : 0;
    }

    /// <summary>
    /// Closes the screen on top by reloading the main scene, which opens on home. Callers keep the
    /// answer in a click handler's Unit.
    /// </summary>
    public static Unit PopAndReloadScene(FadeType fadeType)
    {
        SceneManager.LoadScene("Main");
        return Unit.Default;
    }
}

using Cysharp.Threading.Tasks;

/// <summary>
/// Scene changes around the stage, through SceneChange.
/// </summary>
public class LoadingController
{
    public static LoadingController Instance { get; } = new LoadingController();

    /// <summary>Leaves the stage's scene for the start: the base scene, whose loading flow runs again.</summary>
    public async UniTask InvokeUnloadStageScene()
    {
        var load = SceneChange.Instance.SingleLoad(Common.SceneName.BASE_SCENE);
        await UniTask.WaitUntil(() => load.isDone);
    }

    /// <summary>Loads the main scene (home).</summary>
    public async UniTask InvokeLoadLobbyScene()
    {
        var load = SceneChange.Instance.SingleLoad(Constant.SceneName.Start);
        await UniTask.WaitUntil(() => load.isDone);
    }
}

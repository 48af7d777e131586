using UnityEngine.iOS;

/// <summary>
/// Asks for a store review once the player has cleared enough stages (the ReviewClearCount
/// parameter) while reviews are enabled.
/// </summary>
public class ReviewService
{
    public bool CheckTime()
    {
        var info = GameService.Player.Info;
        return info.EnableReview && info.ClearCountForReview >= GRGameManager.Instance.ParameterService.GetParam("ReviewClearCount");
    }

    public void ManualReview(bool isFirstReview)
    {
        Device.RequestStoreReview();
        var player = GameService.Player;
        player.Info.IsFirstReview = isFirstReview;
        player.Info.EnableReview = false;
        player.Save();
    }
}

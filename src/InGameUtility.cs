/*
 * Shows a reward video through the ad service, running the optional onSuccess from a wrapper and
 * passing onFailed straight through.
 */
using System;

// ゲーム内の特殊な機能を纏めたUtilityクラス
public class InGameUtility
{
    // インゲームにおける広告表示
    public static void PlayInGameRewardVideoAd(RewardType rewardType, Action onSuccess = null, Action onFailed = null)
    {
        GRGameManager.Instance.AdService.ShowRewardVideoAd(() =>
        {
            onSuccess?.Invoke();
        }, onFailed);
    }
}

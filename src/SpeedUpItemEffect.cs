/*
 * Marks a racer as sped up for a time read from the parameter service. Invoking the effect stores
 * that time, raises IsSpeedUp and plays the particle. The end condition waits that many seconds,
 * and expiry clears the flag and stops the particle.
 */
using System;
using System.Threading;
using Cysharp.Threading.Tasks;

public class SpeedUpItemEffect : ItemsEffectBase
{
    #region 変数 (コード内変数)

    private float _activeTime;

    #endregion

    #region プロパティ

    public bool IsSpeedUp { get; private set; }

    #endregion

    #region メソッド

    protected override void OnInitialize()
    {
        IsSpeedUp = false;
    }

    protected override void OnInvokeEffect(ItemBase item)
    {
        // The racer runs at the master data's item rate for the master data's time.
        _activeTime = GRGameManager.Instance.ParameterService.GetParam("ItemSpeedUpTime");
        IsSpeedUp = true;
        CharacterView.PlaySpeedUpParticle();
    }

    protected override void OnExpireEffect(ItemBase item)
    {
        IsSpeedUp = false;
        CharacterView.StopSpeedUpParticle();
    }

    protected override UniTask EffectEndCondition(ItemBase item, CancellationToken token)
    {
        // A value of 3 waits three seconds.
        return UniTask.Delay(TimeSpan.FromSeconds(_activeTime), cancellationToken: token);
    }

    #endregion
}

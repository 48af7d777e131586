using System.Threading;
using Cysharp.Threading.Tasks;

/// <summary>
/// Item effect built on the same ItemsEffectBase hooks as the speed-up effect.
/// </summary>
public class NeedleTrapItemEffect : ItemsEffectBase
{
    #region メソッド

    protected override void OnInitialize()
    {
    }

    protected override void OnInvokeEffect(ItemBase item)
    {
    }

    protected override void OnExpireEffect(ItemBase item)
    {
    }

    protected override UniTask EffectEndCondition(ItemBase item, CancellationToken token)
    {
        return default(UniTask);
    }

    #endregion
}

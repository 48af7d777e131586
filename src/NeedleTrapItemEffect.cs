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

    /// <summary>The racer the trap hit gets the needle-trap state.</summary>
    protected override void OnInvokeEffect(ItemBase item)
    {
        CharacterModel.NeedleTrapItem = (NeedleTrapItem)item;
        CharacterModel.SetState(CharacterStateType.NeedleTrap);
    }

    protected override void OnExpireEffect(ItemBase item)
    {
        CharacterModel.NeedleTrapItem = null;
    }

    /// <summary>The effect lasts while the racer is in the needle-trap state.</summary>
    protected override UniTask EffectEndCondition(ItemBase item, CancellationToken token)
    {
        return UniTask.WaitUntil(() => CharacterModel.GetCurrentType() != CharacterStateType.NeedleTrap, cancellationToken: token);
    }

    #endregion
}

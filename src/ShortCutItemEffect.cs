/*
 * Carries out the shortcut item's effect through a rewarded video ad. Invoking shows the ad. The
 * ad's callback marks the item acquired and plays a flip that depends on which of the top and
 * bottom items the model holds. The effect ends once the ad service no longer reports a reward
 * ready. Expiring with an item stores it as the model's shortcut item, adds it to the active items
 * and enters the ShortCut state. When the shortcut state reports its move finished, every active
 * item is marked acquired.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Game;
using UniRx;
using UnityEngine;

public class ShortCutItemEffect : ItemsEffectBase
{
    protected override void OnInitialize()
    {
        // The shortcut state is read from the character view, so the view must already carry it
        // when this runs.
        Bind();
    }

    protected override void OnInvokeEffect(ItemBase item)
    {
        PlayInGameRewardVideoAd(item);
    }

    /// <summary>
    /// Once the ad has played the racer takes the shortcut; a cancel (null item) takes nothing.
    /// </summary>
    protected override void OnExpireEffect(ItemBase item)
    {
        if (item == null) return;
        // The cast requires the item passed in to be a ShortCutItem.
        Model.ShortCutItem = (ShortCutItem)item;
        Model.ActiveItems.Add(item);
        Model.SetState(CharacterStateType.ShortCut);
    }

    /// <summary>The racer's shortcut state: its carry ends like the icon's move to its slot.</summary>
    private ShortCutState _iconMover => CharacterView.GetComponent<ShortCutState>();

    protected override UniTask EffectEndCondition(ItemBase item, CancellationToken token)
    {
        return UniTask.WaitUntil(() => !GRGameManager.Instance.AdService.IsRewardReady(), cancellationToken: token);
    }

    private void Bind()
    {
        _iconMover.OnFinishedMove
            .Subscribe(_ => OnFinishedMoving());
    }

    private void OnFinishedMoving()
    {
        // Covers every active item, not only shortcut items.
        Model.ActiveItems.ForEach(item =>
        {
            item.OnSucceedToAcquisition();
        });
    }

    private void PlayInGameRewardVideoAd(ItemBase item)
    {
        GRGameManager.Instance.AdService.ShowRewardVideoAd(() =>
        {
            item.OnSucceedToAcquisition();
            PlayCharacterAnimation();
        });
    }

    private void PlayCharacterAnimation()
    {
        // Only a bottom item means spinning +360 around z, rising 1.25, moving 2 forward, then
        // dropping 1.25. Only a top item mirrors this. Both or neither plays nothing.
        if (!Model.TopItem && Model.BottomItem)
        {
            View.Character.transform.DOLocalRotate(new Vector3(0, 0, 360), 0.5f, RotateMode.FastBeyond360).SetRelative(true).SetLink(View.gameObject);
            View.Character.transform.DOMoveY(1.25f, .25f).SetRelative(true).SetLink(View.gameObject);
            // The return drop starts when the forward move ends at 0.375 s, after the 0.25 s rise
            // has already finished.
            View.Character.transform.DOMoveZ(2f, .375f).SetRelative(true).SetLink(View.gameObject).
                OnComplete((() => View.Character.transform.DOMoveY(-1.25f, .25f).SetRelative(true).SetLink(View.gameObject)));
        }
        else if(Model.TopItem && !Model.BottomItem)
        {
            View.Character.transform.DOLocalRotate(new Vector3(0, 0, -360), 0.5f, RotateMode.FastBeyond360).SetRelative(true).SetLink(View.gameObject);
            View.Character.transform.DOMoveY(-1.25f, .25f).SetRelative(true).SetLink(View.gameObject);
            View.Character.transform.DOMoveZ(2f, .375f).SetRelative(true).SetLink(View.gameObject).
                OnComplete((() => View.Character.transform.DOMoveY(1.25f, .25f).SetRelative(true).SetLink(View.gameObject)));
        }
    }
}

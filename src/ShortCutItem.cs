/*
 * Acts as a push-button pickup that gives a shortcut once a reward ad is ready. When a character
 * hits it, the pop-up grows and the button sinks. Only a completed sink sets the pressed flag and
 * starts a loop that spins a loading image until the ad service reports a reward ready. The item
 * then plays its acquiring effect and passes itself to the character model to invoke. Leaving the
 * item resets the button and shrinks the pop-up. Acquisition swaps the button for the reward icon.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

public class ShortCutItem : ItemBase
{
    [SerializeField] private Transform _loadingImageRoot;

    [SerializeField] private Transform _rewardIconRoot;

    [SerializeField] private Transform                               _popRoot;
    [SerializeField] private Transform _button;
    /// <summary>
    /// Captured in OnInitialize and used by OnExit to raise the button back up.
    /// </summary>
    private float                     _defaultButtonPositionY;
    private bool                      _isGotItem;

    /// <summary>
    /// Degrees per second, because the spin tween is speed based.
    /// </summary>
    private static readonly float _loadingImageRollSpeed = 800.0f;
    /// <summary>
    /// Applied as a relative offset, so the button drops 0.049 from wherever it currently sits.
    /// </summary>
    private static readonly float _pressedButtonPositionY = -0.049f;
    private static readonly float _buttonPushSpeed = 1.5f;

    public bool IsPressedButton { get; private set; }
    
    public Vector3 EntryPosition       { get; private set; }
    public Vector3 EntryPortalPosition { get; private set; }
    public Vector3 ExitPosition        { get; private set; }
    public Vector3 ExitPortalPosition  { get; private set; }

    public override ItemType ItemType => ItemType.ShortCut;

    /// <summary>The item, whose height the carry keeps.</summary>
    public Transform Target => transform;
    /// <summary>The item's portal: [0] its entry, [1] its exit.</summary>
    public IList<Transform> Points
    {
        get
        {
            var portal = GetComponentInParent<ShortCutGimmick>();
            // Each read searches the parents again and builds a new array. The portal must be an
            // ancestor of this item.
            return new[] { portal.DoorwayPoint, portal.PortalPoint };
        }
    }

    protected override void OnInitialize()
    {
        _defaultButtonPositionY = _button.localPosition.y;

        var centerPositionY = _popRoot.localPosition.y;
        var centerPositionX = _popRoot.localPosition.x;
        // The four positions mirror the pop root in x and y and drop z. For example, a pop root at
        // (1, 2) gives Entry (1,2,0), Exit (1,-2,0), EntryPortal (-1,2,0) and ExitPortal
        // (-1,-2,0).
        EntryPosition = new Vector3(centerPositionX, centerPositionY, 0);
        ExitPosition = new Vector3(centerPositionX, -centerPositionY, 0);
        EntryPortalPosition = new Vector3(-centerPositionX, centerPositionY, 0);
        ExitPortalPosition = new Vector3(-centerPositionX, -centerPositionY, 0);
    }

    protected override void OnHit(CharacterView view, CharacterModel model)
    {
        // Runs without awaiting. Its token is cancelled when the hitting character's view is
        // destroyed.
        OnPressedButtonAsync(view.GetCancellationTokenOnDestroy()).Forget();
    }

    protected override void OnExit(CharacterView view, CharacterModel model)
    {
        // Stops the press tween first so the return move does not run against it.
        _button.DOKill();
        // The button goes back up to its stored rest Y.
        _button.DOLocalMoveY(_defaultButtonPositionY, 2);
        // The flag is cleared before Hide, so leaving always shrinks the pop-up.
        IsPressedButton = false;
        Hide();
    }

    public override void OnSucceedToAcquisition()
    {
        base.OnSucceedToAcquisition();

        _button.gameObject.SetActive(false);

        _rewardIconRoot.gameObject.SetActive(true);
    }

    private void Hide()
    {
        if (!IsPressedButton)
        {
            // Starts from full size so the shrink to 0.01 over 0.25 s always plays from the same
            // scale.
            _popRoot.localScale = Vector3.one;
            _popRoot.DOScale(Vector3.one * 0.01f, 0.25f);
        }
    }

    private async UniTask OnPressedButtonAsync(CancellationToken token)
    {
        // A second hit after the press completes does nothing.
        if(IsPressedButton)
            return;
        
        // Kills a shrink left by an earlier exit before growing the pop-up again.
        _popRoot.DOKill();
        _popRoot.DOScale(Vector3.one, 0.75f);

        // Speed based, so 1.5 is units per second, not a duration; the pressed flag is set only
        // when the sink completes, so a character that leaves first (its exit kills the sink)
        // starts no ad wait.
        await _button.DOLocalMoveY(_pressedButtonPositionY, _buttonPushSpeed).SetRelative(true).SetSpeedBased().
        OnComplete(() => IsPressedButton = true).ToUniTask(cancellationToken: token);

        if (!IsPressedButton)
            return;

        StandByReadyRewardAsync(token).Forget();
    }

    private async UniTask StandByReadyRewardAsync(CancellationToken token)
    {
        var loadingImageRotation = Quaternion.Euler(0, 0, 270);
        // Each pass turns the image a further 270 degrees, which takes about 0.34 s at 800 degrees
        // per second. The ad service is then checked again.
        while (!GRGameManager.Instance.AdService.IsRewardReady())
        {
            await _loadingImageRoot.DORotateQuaternion(loadingImageRotation, _loadingImageRollSpeed).
            SetRelative(true).SetSpeedBased().ToUniTask(cancellationToken: token);
        }

        PlayAcquiringZone(EffectType, CharacterView.transform);

        _isGotItem = true;

        // Hands this item to the model under its ShortCut type.
        CharacterModel.SetInvokeItemEffect(ItemType, this);
    }   
}

/*
 * Runs a press-for-reward pickup. A racer touching it sinks the button and pops up a prompt, then
 * a loading image spins until a rewarded ad is ready and the ad is shown. The ad's reward callback
 * plays the pickup effect, swaps the button for the reward icon and applies the speed-up to the
 * racer, guarded so this happens once. Leaving the zone kills the button tween and shrinks the
 * prompt.
 */
using System.Threading;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using UnityEngine;

public class SpeedUpItem : ItemBase
{
    #region 変数 (インスペクタの通常変数)

    [SerializeField] private Transform _loadingImageRoot;
    [SerializeField] private Transform _rewardIconRoot;
    [SerializeField] private Transform _symbolRoot;
    [SerializeField] private Transform _popRoot;
    [SerializeField] private Transform _button;

    #endregion

    #region 変数 (コード内変数)

    private float _defaultButtonPositionY;
    /// <summary>
    /// Set by the first reward callback and reset by nothing, so later callbacks do nothing.
    /// </summary>
    private bool _isGotItem;
    private bool _isPressedButton;
    /// <summary>
    /// Degrees per second, because the spin tween is speed based: each 270-degree turn takes 270 /
    /// 800 ≈ 0.34 s, and ad readiness is checked between turns.
    /// </summary>
    private static readonly float _loadingImageRollSpeed = 800.0f;
    private static readonly float _symbolRollSpeed;
    /// <summary>
    /// Relative drop applied on a press; at _buttonPushSpeed units per second the sink takes about
    /// 0.049 / 1.5 ≈ 0.033 s.
    /// </summary>
    private static readonly float _pressedButtonPositionY = -0.049f;
    private static readonly float _buttonPushSpeed = 1.5f;

    #endregion

    #region プロパティ

    public override ItemType ItemType => ItemType.SpeedUp;

    #endregion

    #region メソッド

    protected override void OnInitialize()
    {
        // Resting height, read once and used when the racer leaves.
        _defaultButtonPositionY = _button.localPosition.y;
    }

    protected override void OnHit(CharacterView view, CharacterModel model)
    {
        // Tied to the racer view's lifetime, so both the press and the ad wait are cancelled when
        // that view is destroyed.
        OnPressedButtonAsync(view.GetCancellationTokenOnDestroy()).Forget();
    }

    protected override void OnExit(CharacterView view, CharacterModel model)
    {
        // The button goes back up and the prompt closes unless the button was pressed.
        _button.DOKill();
        _button.DOLocalMoveY(_defaultButtonPositionY, 2).SetRelative(true);
        _isPressedButton = false;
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
        if (!_isPressedButton)
        {
            _popRoot.localScale = Vector3.one;
            _popRoot.DOScale(Vector3.one * 0.01f, 0.25f);
        }
    }

    private async UniTask OnPressedButtonAsync(CancellationToken token)
    {
        if (_isPressedButton)
            return;

        // The prompt pops up while the button sinks.
        _popRoot.DOKill();
        _popRoot.DOScale(Vector3.one, 0.75f);

        await _button.DOLocalMoveY(_pressedButtonPositionY, _buttonPushSpeed).SetRelative(true).SetSpeedBased().
            ToUniTask(cancellationToken: token);

        _isPressedButton = true;

        StandByReadyRewardAsync(token).Forget();
    }

    private async UniTask StandByReadyRewardAsync(CancellationToken token)
    {
        // The loading image spins until a rewarded ad is ready.
        var loadingImageRotation = Quaternion.Euler(0, 0, 270);
        while (!GRGameManager.Instance.AdService.IsRewardReady())
        {
            await _loadingImageRoot.DORotateQuaternion(loadingImageRotation, _loadingImageRollSpeed).
                SetRelative(true).SetSpeedBased().ToUniTask(cancellationToken: token);
        }

        // The reward (reported once more on close) starts the racer's speed-up once.
        GRGameManager.Instance.AdService.ShowRewardVideoAd(() =>
        {
            if (_isGotItem)
                return;
            _isGotItem = true;
            PlayAcquiringZone(EffectType, CharacterView.transform);
            OnSucceedToAcquisition();
            CharacterModel.SetInvokeItemEffect(ItemType, this);
        });
    }

    #endregion
}

using System.Threading;
using Cysharp.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Pickup that answers a character's touch through the ItemBase hooks and holds the transforms for
/// its loading, reward, symbol, pop and button visuals.
/// </summary>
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

    /// <summary>
    /// Stored so the button's resting height is kept apart from its pressed height.
    /// </summary>
    private float _defaultButtonPositionY;
    private bool _isGotItem;
    private bool _isPressedButton;
    private static readonly float _loadingImageRollSpeed;
    private static readonly float _symbolRollSpeed;
    private static readonly float _pressedButtonPositionY;
    private static readonly float _buttonPushSpeed;

    #endregion

    #region プロパティ

    public override ItemType ItemType => default;

    #endregion

    #region メソッド

    protected override void OnInitialize()
    {
    }

    protected override void OnHit(CharacterView view, CharacterModel model)
    {
    }

    protected override void OnExit(CharacterView view, CharacterModel model)
    {
    }

    public override void OnSucceedToAcquisition()
    {
    }

    private void Hide()
    {
    }

    /// <summary>
    /// Takes a token so the caller can cancel the wait when the item goes away.
    /// </summary>
    private UniTask OnPressedButtonAsync(CancellationToken token)
    {
        return default(UniTask);
    }

    private UniTask StandByReadyRewardAsync(CancellationToken token)
    {
        return default(UniTask);
    }

    #endregion
}

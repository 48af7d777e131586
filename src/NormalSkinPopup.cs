using System;
using System.Collections;
using Shared.Database.Game;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Offers a skin: get it now, close, or get it after an ad.
/// </summary>
public class NormalSkinPopup : BasePopup
{
    [SerializeField] private Button _getBtn;
    [SerializeField] private Button _adBtn;

    public SkinDTO Skin { get; private set; }

    public void Init(SkinDTO skin, Action onGet, Action onClose, Action onAd)
    {
        Skin = skin;
        _getBtn.onClick.AddListener(() => onGet?.Invoke());
        _adBtn.onClick.AddListener(() => onAd?.Invoke());
        _closeBtn.onClick.AddListener(() => onClose?.Invoke());
    }

    /// <summary>The lottery animation runs, then the callback.</summary>
    public void PlayLotteryAnimation(Action onEnd)
    {
        StartCoroutine(LotteryAnimation(onEnd));
    }

    private IEnumerator LotteryAnimation(Action onEnd)
    {
        yield return new WaitForSeconds(1f);
        onEnd?.Invoke();
    }
}

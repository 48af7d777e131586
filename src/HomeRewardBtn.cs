/*
 * Shows a reward button's state and handles its clicks once Init has been called. Every
 * Constant.DisableTime seconds it checks whether InGameManager's RemainSecondReward is zero and,
 * only on a change, swaps a spinning loading image for the active image. A click before readiness
 * starts a boost and calls BoostStartAction, while a click once ready disables the button and
 * plays a reward ad. IsReadyBoost also toggles the active image, so the latest of the two writes
 * wins.
 */
using System;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
 

public class HomeRewardBtn : MonoBehaviour
{
    [SerializeField] private Transform _loadingImageTrn;
    [SerializeField] private Transform _activeImageTrn;
    [SerializeField] private Button _rewardBtn;
    [SerializeField] private Text _boostText;
    
    private Vector3 _loadingRot;
    private IDisposable _loadingDisposable;
    // Unset until the first check, so that check shows its state whichever it is.
    private bool? _isReadyReward;

    public Action BoostStartAction { get; set; }
    
    public void Init()
    {
        // Starting angle for the spin, because each frame subtracts from this stored copy rather
        // than reading the transform back.
        _loadingRot = _loadingImageTrn.localEulerAngles;
        
        // ゲームロード時はやらないように最初数回は無視
        Observable.EveryUpdate()
            .Buffer(TimeSpan.FromSeconds(Constant.DisableTime))
            .Subscribe(_ => { CheckReadyReward(); })
            .AddTo(this);
        
        // Only while boosting, this writes the remaining boost seconds rounded down, so 4.7 shows
        // 4.
        Observable.EveryUpdate()
            .Where(_ => InGameManager.Instance.IsBoostTime)
            .Subscribe(_ => _boostText.text = Math.Floor(InGameManager.Instance.BoostTime).ToString("0"))
            .AddTo(this);
        
        _rewardBtn.OnClickAsObservable().Subscribe(_ =>
        {
            // Null, meaning no check has run yet, also counts as not ready, so an early click
            // starts a boost.
            if (_isReadyReward != true)
            {
                InGameManager.Instance.StartBoost();
                BoostStartAction?.Invoke();
                return;
            }
            
            _rewardBtn.interactable = false;

            InGameUtility.PlayInGameRewardVideoAd(RewardType.Win, null, null);
        }).AddTo(this);
        
        _activeImageTrn.gameObject.SetActive(false);
        InGameManager.Instance.IsReadyBoost.Subscribe(x =>
        {
            if (x is true)
            {
                _activeImageTrn.gameObject.SetActive(true);
            }
            else
            {
                _activeImageTrn.gameObject.SetActive(false);
            }
        }).AddTo(this);
    }
    
    private void CheckReadyReward()
    {
        var isReady = InGameManager.Instance.RemainSecondReward == 0;
        // Returning when nothing changed keeps the spin subscription to one per not-ready stretch.
        if (isReady == _isReadyReward)
        {
            return;
        }
        
        _isReadyReward = isReady;
        
        if(_isReadyReward is false)
        {
            _activeImageTrn.gameObject.SetActive(false);
            _loadingImageTrn.gameObject.SetActive(true);
            
            // Spins the loading image 1.5 degrees per frame, so at 60 fps it turns about 90
            // degrees a second; disposed when the reward becomes ready or the button is destroyed.
            _loadingDisposable = Observable.EveryUpdate()
                .Subscribe(_ =>
                {
                    _loadingRot -= new Vector3(0, 0, 1.5f);
                    _loadingImageTrn.localEulerAngles = _loadingRot;
                })
                .AddTo(this);
        }
        else
        {
            _activeImageTrn.gameObject.SetActive(true);
            _loadingImageTrn.gameObject.SetActive(false);
            // This is null-conditional because the first check may find the reward ready before
            // any spin started.
            _loadingDisposable?.Dispose();
        }
    }
}

/*
 * Runs the stage-clear panel: it shows the stage's coins, can offer an ad-paid roulette bonus, and
 * moves on through the next button or a ten-second timer. Init wires everything. A reward press
 * draws a weighted slot, finds that slot's colour in the shuffled `_colorList`, and looks up its
 * multiplier in `_magnifyRateList`. It then plays the coin effects after delays, and pays the
 * bonus from the ad's success callback. `ShowItem` pays the base coins separately. The button's
 * `interactable` flag serves as the paid marker, and `_isRewarded` decides whether the next button
 * stays usable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using Shared.Database.Game;
using UniRx;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ClearPanel : MonoBehaviour
{
    /// <summary>
    /// The roulette order is this list after the shuffle in `SetUpRoulette`, and
    /// `DetermineBonusRate` matches these colours against `ArrowRateValue.Rate`, so the colours tie
    /// cells to multiplier rows.
    /// </summary>
    private readonly List<Color32> _colorList = new List<Color32>() // 色
    {
        new Color32(56, 96, 237, 255),
        new Color32(42, 171, 42, 255),
        new Color32(243, 200, 45, 255),
        new Color32(237, 100, 0, 255),
        new Color32(235, 30, 100, 255),
        new Color32(100, 0, 193, 255)
    };
    /// <summary>
    /// Invoked either by the next button or by the auto-next timer.
    /// </summary>
    public Action NextAction { get; set; }

    [SerializeField] private Button _rewardBtn;
    [SerializeField] private Button _nextBtn;
    [SerializeField] private Text _coinText;
    [SerializeField] private Text _getCoinText;
    [SerializeField] private GameObject _rateCellObj;
    [SerializeField] private GameObject _textMagnificationObj;
    [SerializeField] private GameObject _rouletteObj;
    [SerializeField] private RectTransform _cellParentTrn;
    [SerializeField] private RectTransform _bonusRouletteParentTrn;
    [SerializeField] private RectTransform _arrowTrn;
    /// <summary>
    /// Rows are found by colour, and each row's `Value` is a multiplier in tenths; 15 means 1.5
    /// times the coins.
    /// </summary>
    [SerializeField] private List<ArrowRateValue> _magnifyRateList;
    private int _coinCount;
    private bool _isRewarded;
    /// <summary>
    /// Holds the ten-second auto-next subscription so the next button can cancel it.
    /// </summary>
    private IDisposable _autoNextStream;
    private int _bonusRatePrevIndex = 0;
    /// <summary>
    /// -1 marks that no slot has been drawn yet; `UpdateArrowIcon` compares it with
    /// `_bonusRatePrevIndex`.
    /// </summary>
    private int _bonusRateIndex = -1;
    private bool _activeArrowMove = false;
    /// <summary>
    /// The arrow angle, which `UpdateBonusRate` resets to 0 and `UpdateArrowIcon` wraps into
    /// -180..180.
    /// </summary>
    private float _arrowRate;

    public void Init(StageOrderDTO order)
    {
        _isRewarded = false;
        _coinCount = order.Coin;
        _coinText.text = $"{order.Coin}";

        // Reward types other than these two keep the button visible, with no roulette set up.
        switch (order.RewardType)
        {
            case RewardType.None:
                _rewardBtn.gameObject.SetActive(false);
                break;
            case RewardType.AD:
                SetUpRoulette();
                break;
        }

        _rewardBtn.onClick.AddListener(() =>
        {
            // The roulette spins from the press that starts the ad: presses after it draw nothing.
            if (_activeArrowMove) return;
            // ボーナスレートを決める
            int rouletteMult = DetermineBonusRate();
            // The multiplier is divided by ten, then rounded up. Example: 50 coins with a
            // value of 15 gives ceil(75.0) = 75.
            int rouletteGetCoin = (int) Math.Ceiling(_coinCount * rouletteMult / 10.0);
            // ルーレットを回す
            UpdateBonusRate();
            // Captured by the delayed message; the interstitial hook sets it, which switches the
            // text and unmutes the audio.
            bool isShowAfterAd = false;
            // The coin effects start one second after the press.
            this.Delay(1f, (() =>
            {
                var barrage = ObjectPoolManager.Instance.CreateObj<BulletBarrage>("BulletBarrage");
                string getCoinStr = rouletteGetCoin.ToString();
                ObjectPoolManager.Instance.CreateObj<TouchDarkBackground>("TouchDarkBackground",
                    arg1: rouletteGetCoin);
                ObjectPoolManager.Instance.CreateGetCoinText(new Vector2(470, 120), getCoinStr);

                barrage.Init();
                // After the barrage ends, one more second passes before the message appears and
                // the roulette hides.
                barrage.AddLastAction(() =>
                {
                    this.Delay(1f, () =>
                    {
                        var msg = $"You got {getCoinStr} coins!";
                        if (isShowAfterAd)
                        {
                            msg = $"You got {getCoinStr} coins! AD Audio Source is mute.";
                            SoundManager.Instance.SetMuteAudio(false);
                        }
                        _getCoinText.gameObject.SetActive(true);
                        _getCoinText.text = msg;
                        // Once this is set, the next button stays interactable after it is
                        // pressed.
                        _isRewarded = true;
                        _rouletteObj.SetActive(false);
                    });
                });
            }));
            
            // Each click replaces these shared AdService hooks, so only the latest handler mutes
            // and unmutes audio.
            GRGameManager.Instance.AdService.InterstitialAction =
                () =>
                {
                    isShowAfterAd = true;
                    SoundManager.Instance.SetMuteAudio(true);
                };
            GRGameManager.Instance.AdService.InterstitialRelease = () => { SoundManager.Instance.SetMuteAudio(false); };
            GRGameManager.Instance.AdService.ShowRewardVideoAd(() =>
            {
                // 広告視聴完了時
                // The roulette's coins are paid once: the ad's close reports success again.
                if (_rewardBtn.interactable) GameService.Player.AddCoin(rouletteGetCoin);
                // This clears `interactable`, so a second success call skips the payment above.
                DisableRewardBtn();
            });
        });
        _nextBtn.onClick.AddListener(() =>
        {
            // The auto-next timer is cancelled so NextAction does not run a second time.
            _autoNextStream.Dispose();

            // The button stays usable only after the reward message has shown; `NextAction` runs
            // either way.
            _nextBtn.interactable = _isRewarded;
            NextAction?.Invoke();
        });

        var baseInterval = 10.0f; 
        // After ten seconds with no press, the next button is enabled and the panel advances.
        // `AddTo` ends the timer when this component is destroyed.
        _autoNextStream = Observable.Timer(TimeSpan.FromSeconds(baseInterval))
            .Subscribe(_ =>
            {
                _nextBtn.interactable = true;
                NextAction?.Invoke();
            })
            .AddTo(this);
        
    }


    private void SetUpRoulette()
    {
        // Shuffling changes which colour, and so which multiplier, sits at each slot index; both
        // indices then go back to their start values.
        _colorList.Shuffle();
        _bonusRatePrevIndex = 0;
        _bonusRateIndex = -1;

        // One cell is cloned per colour, in the shuffled order.
        for (int i = 0; i < _colorList.Count; i++)
        {
            var cell = _rateCellObj.Clone(_cellParentTrn);
            cell.SetActive(true);
            cell.GetComponent<Image>().color = _colorList[i];
        }

        // The first six children get fixed angles: i=0 sets child 0 to 0°, i=1 sets child 1 to
        // -30° and child 5 to 30°, i=2 sets child 2 to -60° and child 4 to 60°, and i=3 sets child
        // 3 to -180°. At i=4 the loop breaks, so the parent needs at least six children.
        for (int i = 0; i < _colorList.Count; i++)
        {
            if (i < 3)
            {
                _bonusRouletteParentTrn.GetChild(i).GetComponent<RectTransform>()
                    .localEulerAngles = new Vector3(0, 0, -30 * i);
                _bonusRouletteParentTrn.GetChild((6 - i) % 6).GetComponent<RectTransform>()
                    .localEulerAngles = new Vector3(0, 0, 30 * i);
                continue;
            }

            if (i > 3) break;
            _bonusRouletteParentTrn.GetChild(i).GetComponent<RectTransform>()
                .localEulerAngles = new Vector3(0, 0, -180f);
        }
    }

    private void UpdateBonusRate()
    {
        _activeArrowMove = true;
        _arrowRate = 0;
    }

    private void UpdateArrowIcon()
    {
        _activeArrowMove = false;
        // The angle is wrapped; for example, 500 becomes 140 and 300 becomes -60.
        _arrowRate %= 360f;
        if (_arrowRate > 180) _arrowRate -= 360; // -180〜180の範囲に調整


        // If the same slot comes up again, the arrow makes one linear full turn. For -60 it turns
        // to 300 over 60/6*0.1 = 1 second.
        if (_bonusRateIndex == _bonusRatePrevIndex)
        {
            float repeatTime = Math.Abs(_arrowRate) / _colorList.Count;
            _arrowTrn.DOLocalRotate(new Vector3(0, 0, _arrowRate + 360.0f), repeatTime * 0.1f)
                .SetEase(Ease.Linear)
                .Play();
        }
        else
        {
            // For a new slot, it turns a full circle plus 90° with OutQuint. For -60 it goes to
            // 390 over 300/6*0.1 = 5 seconds.
            float repeatTime = Math.Abs(_arrowRate + 360) / _colorList.Count;
            _arrowTrn.DOLocalRotate(new Vector3(0, 0, _arrowRate + 450f), repeatTime * 0.1f)
                .SetEase(Ease.OutQuint)
                .Play();
            Debug.Log(_arrowRate + 450f);
        }

        _bonusRatePrevIndex = _bonusRateIndex;
    }

    private int DetermineBonusRate()
    {
        // The weights belong to slot positions, not colours. Because the colours are shuffled, the
        // multiplier behind each weight differs from panel to panel.
        int index = Extensions.GetWeightedRandomExcluding(new List<float> {30, 40, 10, 10, 9, 1}, null);
        _bonusRateIndex = index;
        var data = _magnifyRateList.Find(value => value.Rate == _colorList[index]);
        return data.Value;
    }

    /// <summary>
    /// Marks the bonus as paid by clearing `interactable`, and animates the button label to
    /// "Applied" over 0.4 seconds.
    /// </summary>
    private void DisableRewardBtn()
    {
        _rewardBtn.interactable = false;
        DOText.SetText(_rewardBtn.gameObject, "Applied", new DOTextSetting()
        {
            duration = 0.4f
        });
    }

    /// <summary>The panel opens.</summary>
    public IEnumerator FadeInPanel()
    {
        gameObject.SetActive(true);
        yield return null;
    }

    /// <summary>The stage's reward coins show and go to the player's coins.</summary>
    public IEnumerator ShowItem()
    {
        _coinText.gameObject.SetActive(true);
        // These are the base coins; the roulette bonus is added on top by the ad callback.
        GameService.Player.AddCoin(_coinCount);
        yield return null;
    }

    /// <summary>The roulette's rows (scene data).</summary>
    public List<ArrowRateValue> MagnifyRateList => _magnifyRateList;

    /// <summary>The roulette slot of the last draw.</summary>
    public int BonusRateIndex => _bonusRateIndex;
}

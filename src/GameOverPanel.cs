/*
 * Runs the game-over panel: a next button plus two ad offers that each pay coins once. The
 * add-coin offer pays the saved `MaxTypingCount` plus 25; for example, 12 gives 37. The skip offer
 * pays the current stage number times ten plus the order's coins; stage 3 with 20 coins gives 50.
 * Each press shows a dark background and a barrage, then a message one second after the barrage
 * ends. It also takes over the shared ad hooks so audio is muted during the interstitial. The
 * payment comes from the ad's success callback, which checks and clears the button's
 * `interactable` flag.
 */
using System;
using System.Collections;
using Cysharp.Threading.Tasks;
using Shared.Database.Game;
using UnityEngine;
using UnityEngine.UI;

public class GameOverPanel : MonoBehaviour
{
    public Action NextAction { get; set; }
    private int _coinCount;
    [SerializeField] private Button _nextBtn;
    [SerializeField] private Button _addCoinBtn;
    [SerializeField] private Button _skipLevelBtn;
    [SerializeField] private Text _multText;
    [SerializeField] private Text _multCoinText;

    public void Init(StageOrderDTO dto)
    {
        _coinCount = dto.Coin;
        // `PlayerPrefs.GetInt` returns 0 for a missing key, so the label shows 25 until a count is
        // saved.
        _multCoinText.text = $"{(PlayerPrefs.GetInt("MaxTypingCount") + 25).ToString()}";

        _addCoinBtn.onClick.AddListener(() =>
        {
            // The count is read again at press time, so it can differ from the label set in Init.
            var mult = PlayerPrefs.GetInt("MaxTypingCount");
            ObjectPoolManager.Instance.CreateObj<TouchDarkBackground>("TouchDarkBackground", arg1: mult + 25);
            // The interstitial hook below sets this, and the message then unmutes the audio.
            bool isShowAfterAd = false;
            ObjectPoolManager.Instance.CreateObj<BulletBarrage>("BulletBarrage")
                .Init(() =>
                {
                    this.Delay(1f, () =>
                    {
                        var msg = $"You got {mult + 25} coins!";
                        if (isShowAfterAd)
                        {
                            msg = $"You got {mult + 25} coins! \n AD Audio Source is mute.";
                            SoundManager.Instance.SetMuteAudio(false);
                        }

                        _multText.gameObject.SetActive(true);
                        _multText.text = msg;
                        // The ad's reward has disabled the button already; taps before it came
                        // ran the handler again, but pay once.
                        _addCoinBtn.interactable = false;
                    });
                });
            // The coin text appears at a fixed position, at the same time as the barrage.
            ObjectPoolManager.Instance.CreateGetCoinText(new Vector2(6, 110), (mult + 25).ToString());

            // The shared AdService hooks are overwritten, so the handler from the button pressed
            // last wins.
            GRGameManager.Instance.AdService.InterstitialAction =
                () =>
                {
                    isShowAfterAd = true;
                    SoundManager.Instance.SetMuteAudio(true);
                };
            GRGameManager.Instance.AdService.InterstitialRelease = () => { SoundManager.Instance.SetMuteAudio(false); };
            GRGameManager.Instance.AdService.ShowRewardVideoAd(() =>
            {
                // Paid once: the ad's close reports success again.
                if (!_addCoinBtn.interactable) return;
                _addCoinBtn.interactable = false;
                GameService.Player.AddCoin(mult + 25);
            });
        });

        _skipLevelBtn.onClick.AddListener(() =>
        {
            // The label switches to the skip reward at press time.
            _multCoinText.text = $"{(_coinCount + GameService.Player.Info.CurrentStageNum * 10).ToString()}";
            // The stage is captured once for this press, while `_coinCount` is read live each time
            // an amount is built.
            var level = GameService.Player.Info.CurrentStageNum;
            ObjectPoolManager.Instance.CreateObj<TouchDarkBackground>("TouchDarkBackground",
                arg1: level * 10 + _coinCount);
            bool isShowAfterAd = false;
            ObjectPoolManager.Instance.CreateObj<BulletBarrage>("BulletBarrage")
                .Init(() =>
                {
                    this.Delay(1f, () =>
                    {
                        var msg = $"You got {level * 10 + _coinCount} coins!";
                        if (isShowAfterAd)
                        {
                            msg = $"You got {level * 10 + _coinCount} coins!\n AD Audio Source is Mute";
                            SoundManager.Instance.SetMuteAudio(false);
                        }

                        _multText.gameObject.SetActive(true);
                        _multText.text = msg;
                        // Disabling the button here also stops the ad callback below from paying
                        // after the message.
                        _skipLevelBtn.interactable = false;
                    });
                });
            GRGameManager.Instance.AdService.InterstitialAction =
                () =>
                {
                    isShowAfterAd = true;
                    SoundManager.Instance.SetMuteAudio(true);
                };
            GRGameManager.Instance.AdService.InterstitialRelease = () => { SoundManager.Instance.SetMuteAudio(false); };
            GRGameManager.Instance.AdService.ShowRewardVideoAd(() =>
            {
                // Same pay-once rule as the add-coin button: a button already disabled means the
                // coins were paid.
                if (!_skipLevelBtn.interactable) return;
                _skipLevelBtn.interactable = false;
                GameService.Player.AddCoin(level * 10 + _coinCount);
            });
        });

        // The next button only hands control to `NextAction`, with no timer and no reward check.
        _nextBtn.onClick.AddListener(() => { NextAction?.Invoke(); });
    }

    /// <summary>The panel opens.</summary>
    public IEnumerator FadeInPanel()
    {
        gameObject.SetActive(true);
        yield return null;
    }
}

/*
 * Owns the in-game UI: home, clear, game-over, skin and setting panels, the ready timer, the
 * field-progress gauge and several reward popups. Init puts the panels in their starting state and
 * points the result panels' next actions at the manager's next-stage and retry calls. The result
 * and popup methods are coroutines that a caller can chain with yield return. Each popup method
 * blocks with WaitUntil on a local flag, which only the popup's callbacks or the review request
 * set. Popups are loaded from Resources by name and instantiated on each call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using RunAway.Scripts.Simple;
using Shared.Database.User;
using Shared.Database.Game;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using UniTask = Cysharp.Threading.Tasks.UniTask;

public class InGameView : MonoBehaviour
{
    [SerializeField] private HomePanel _homePanel;
    [SerializeField] private ClearPanel _clearPanel;
    [SerializeField] private GameOverPanel _gameOverPanel;
    [SerializeField] private SkinView _skinView;
    [SerializeField] private SettingPanel _settingPanel;
    [SerializeField] private UI_GamePlay _gamePlay;

    [SerializeField] private GameObject _notiIcon;

    [SerializeField] private GameObject _stageProgressObj;
    [SerializeField] private Image _stageProgressGage;
    [SerializeField] private Text _stageProgressText;

    public void Init(StageOrderDTO order)
    {
        _stageProgressGage.fillAmount = 0f;
        // The text reads 0/N from the start, for example 0/5 for a five-field order.
        _stageProgressText.text = $"0/{order.FieldCount}";
        // The skin and setting panels wait hidden until the home panel opens them.
        _skinView.gameObject.SetActive(false);
        _settingPanel.Hide();
        // The skin and setting panels are handed to the home panel before its own Init runs.
        _homePanel.SetPanels(_skinView, _settingPanel);
        _homePanel.Init(order);
        // The result panels wait hidden; the race's owner decides where next leads.
        _clearPanel.gameObject.SetActive(false);
        _gameOverPanel.gameObject.SetActive(false);
        _clearPanel.NextAction = InGameManager.Instance.NextStage;
        PrefabManager.Instance.SetUpClearPanel(_clearPanel);
        _gameOverPanel.NextAction = InGameManager.Instance.RetryStage;
    }
    
    public void HideHomePanel()
    {
        // The home panel is switched to its button group before it is hidden.
        _homePanel.ChangeToButtonGroup();
        _homePanel.HidePanel();
    }

    public void ShowInGameStageText()
    {
        _homePanel.ShowInGameStageText();
    }
    
    public void ShowHomeReturnBtn()
    {
        _homePanel.ShowHomeReturnBtn();
    }

    // The ready timer on screen.
    [SerializeField] private GameObject _timerObj;

    public void ShowUITextAsTimer()
    {
        _timerObj.SetActive(true);
    }

    public void HideUITextAsTimer()
    {
        _timerObj.SetActive(false);
    }

    public void ActivateAutoStageTimer()
    {
    }

    public void DeactivateAutoStageTimer()
    {
    }

    public void HideAutoStageTimer()
    {
        _timerObj.SetActive(false);
    }

    public void ShowStageProgress()
    {
        _stageProgressObj.SetActive(true);
    }

    /// <summary>
    /// The text always updates. A count of 0 snaps the fill to empty with no tween. Otherwise the
    /// count is cast to float before dividing, so 3 of 4 fields gives 0.75, and DOTween moves
    /// fillAmount there over 0.5 s from its current value.
    /// </summary>
    public void ChangeProgressGage(int fieldCount)
    {
        _stageProgressText.text = $"{fieldCount}/{InGameManager.Instance.Order.FieldCount}";

        if (fieldCount == 0)
        {
            _stageProgressGage.fillAmount = 0;
            return;
        }
        
        float ratio = (float)fieldCount / InGameManager.Instance.Order.FieldCount;
        
        DOTween.To(() => _stageProgressGage.fillAmount, (x) => _stageProgressGage.fillAmount = x, ratio, 0.5f);
    }
    
    /// <summary>
    /// This runs on the view's MonoBehaviour, so a caller's yield return resumes only after the
    /// fade-in, the half-second pause and the item reveal have all finished.
    /// </summary>
    public IEnumerator ShowClearPanel(StageOrderDTO order)
    {
        _clearPanel.Init(order);

        SoundManager.Instance.Play("AchievementBeat");
        
        yield return StartCoroutine(_clearPanel.FadeInPanel());
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(_clearPanel.ShowItem());
    }
    
    /// <summary>
    /// Unlike the clear sequence, this finishes as soon as the fade-in does.
    /// </summary>
    public IEnumerator ShowGameOverPanel(StageOrderDTO order)
    {
        _gameOverPanel.Init(order);

        yield return StartCoroutine(_gameOverPanel.FadeInPanel());
    }

    public IEnumerator ShowNormalSkinPopup()
    {
        var skin = GRGameManager.Instance.SkinService.GetLockSkinGacha();
        bool isOk = false;

        // userSkin is true when there is no locked gacha skin or when the player already owns it.
        var userSkin = skin == null || GRGameManager.Instance.SkinService.IsPlayerUnlock(skin.Id);

        // With no skin missing (or the skin owned), the popup ends at once, so nothing is shown.
        if (userSkin == true)
        {
            yield break;
        }
        
        // A fresh popup instance is created from the Prefab/Popup resources on each call.
        var popup = Instantiate(Resources.Load<GameObject>("Prefab/Popup/" + Popup.NormalSkinPopup)).GetComponent<NormalSkinPopup>();


        // The first callback grants the skin directly, then plays the lottery animation before
        // hiding. The second only releases the wait. The third grants the skin through a reward
        // video.
        popup.Init(skin,
            () =>
            {
                isOk = true;
                GRGameManager.Instance.SkinService.CreatePlayerSkin(skin.Id);
                SoundManager.Instance.Play("AchievementBeat");
                
                popup.PlayLotteryAnimation(() =>
                {
                    popup.HideSelf();
                });
            }, () => isOk = true,
            () =>
            {
                UniTask.Void(async () =>
                {
                    bool isOkAds = false;
                    
                    // This first request's success grants the skin and also shows a full-screen
                    // ad. isOkAds is checked right after the call returns. If its success callback
                    // has not run by then, a second reward video is requested, and that one's
                    // success grants the skin without the full-screen ad.
                    GRGameManager.Instance.AdService.ShowRewardVideoAd(
                        () =>
                        {
                            isOkAds = true;
                            isOk = true;
                            
                            // 받기성공
                            GRGameManager.Instance.SkinService.CreatePlayerSkin(skin.Id);
                            GRGameManager.Instance.AdService.ShowFullScreenAd();
                            
                            SoundManager.Instance.Play("AchievementBeat");
                            
                            popup.PlayLotteryAnimation(() =>
                            {
                                popup.HideSelf();
                            });        
                        }, () =>
                        {
                        });

                    if (isOkAds == false)
                    {
                        GRGameManager.Instance.AdService.ShowRewardVideoAd(() =>
                        {
                            isOk = true;
                            
                            // 받기성공
                            GRGameManager.Instance.SkinService.CreatePlayerSkin(skin.Id);
                            popup.PlayLotteryAnimation(() =>
                            {
                                popup.HideSelf();
                            });
                        });
                    }
                });
                
            });
        
        popup.ShowSelf();
        
        // The coroutine waits until a grant path or the popup's close sets isOk.
        yield return new WaitUntil(() => { return isOk; });
    }

    /// <summary>
    /// Same gate as the skin popup, but here the reward animation runs after the wait ends.
    /// </summary>
    public IEnumerator ShowItemPopup()
    {
        var skin = GRGameManager.Instance.SkinService.GetLockSkinGacha();
        bool isOk = false;

        var userSkin = skin == null || GRGameManager.Instance.SkinService.IsPlayerUnlock(skin.Id);

        if (userSkin == true)
        {
            yield break;
        }
        
        var popup = Instantiate(Resources.Load<GameObject>("Prefab/Popup/" + Popup.ItemPopup)).GetComponent<ItemPopup>();
        // Both non-null callbacks grant the skin and end the wait; only the first also shows a
        // full-screen ad.
        popup.Init(skin,
            () =>
            {
                isOk = true;
                GRGameManager.Instance.SkinService.CreatePlayerSkin(skin.Id);
                GRGameManager.Instance.AdService.ShowFullScreenAd();
            }, null,
            () =>
            {
                GRGameManager.Instance.SkinService.CreatePlayerSkin(skin.Id);
                isOk = true;
            });
        popup.ShowSelf();
        
        yield return new WaitUntil(() => { return isOk; });
        
        // This is fire-and-forget, so the coroutine has already returned to its caller. Meanwhile
        // the popup waits one second, runs its particle and lottery coroutines on this view, then
        // hides.
        UniTask.Void(async () =>
        {
            await UniTask.Delay(1000);
            
            await popup.ShowParticle().ToUniTask(this);
            await popup.LotterySkinCoroutine(skin.Id).ToUniTask(this);
            popup.HideSelf();
        });
    }
    
    
    public IEnumerator ShowReviewPopup()
    {
        bool isOk = false;
        // GetInt returns 0 for a missing key, so the review is requested once. The flag is written
        // only after the two-second pause, just before the request.
        if (PlayerPrefs.GetInt("IsReview") == 1)
        {
            yield break;
        }

        yield return new WaitForSeconds(2f);

        PlayerPrefs.SetInt("IsReview", 1);
        
        UniTask.Void(async () =>
        {
            // The wait ends once the store review is requested.
            GRGameManager.Instance.ReviewService.ManualReview(false);
            isOk = true;
        });
        
        yield return new WaitUntil(() => { return isOk; });
    }

    public IEnumerator ShowTreasurePopup()
    {
        bool isOk = false;
        
        // With the 1.5 s wait plus a random delay of 300 to 2499 ms (Range's int max is
        // exclusive), the icon starts pulsing about 1.8 to 4 s after the call.
        yield return new WaitForSeconds(1.5f);
        
        UniTask.Void(async () =>
        {
            await UniTask.Delay(UnityEngine.Random.Range(300, 2500));
            SoundManager.Instance.Play("Achivement");

            // Five 0.25 s scale tweens, each delayed 0.25 s more than the last, pulse the icon
            // 0.7, 0.8, 0.7, 0.8, 0.7 over 1.25 s. The popup opens when the last one completes.
            _notiIcon.transform.DOScale(Vector3.one * 0.7f, 0.25f);
            _notiIcon.transform.DOScale(Vector3.one * 0.8f, 0.25f)
                .SetDelay(0.25f);
            _notiIcon.transform.DOScale(Vector3.one * 0.7f, 0.25f)
                .SetDelay(0.5f);
            _notiIcon.transform.DOScale(Vector3.one * 0.8f, 0.25f)
                .SetDelay(0.75f);
            _notiIcon.transform.DOScale(Vector3.one * 0.7f, 0.25f)
                .SetDelay(1f)
                .OnComplete(() =>
                {
                    // 보물상자가 먼저 나온다면 팝업을 보여줌
                    
                    var popup = Instantiate(Resources.Load<GameObject>("Prefab/Popup/" + nameof(TressurePopup))).GetComponent<TressurePopup>();
                    
                    
                    popup.Init(() =>
                        {
                            // The reward is the coin amount of the first BoxCoin entry, and
                            // granting it is also what releases the wait.
                            GameService.Player.AddCoin(GameService.Database.BoxCoin.Values[0].Coin);
                            isOk = true;

                        });
                    popup.ShowSelf();
                });
        });
        
        yield return new WaitUntil(() => { return isOk; });
    }
}

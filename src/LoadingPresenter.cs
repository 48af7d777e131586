using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingPresenter : MonoBehaviour
{
    private bool _isCompleteLoad;
    private Tween _progressTween;

    [SerializeField] private Image _progress;
    [SerializeField] private Text _loadingText;

    private void Start()
    {
        StartCoroutine(LoadingAppAsync());
    }

    private IEnumerator LoadingAppAsync()
    {
        yield return ShowOfflinePopup();
        if (Constant.IsOfflineMode)
        {
            yield return new WaitUntil(() => Constant.IsOfflineMode is false);
        }

        yield return new WaitUntil(() => AuthController.Instance.IsSignIn);
        yield return ProgressBarCoroutine();
        _isCompleteLoad = true;
    }

    private IEnumerator ProgressBarCoroutine()
    {
        yield return ShowForceUpdateAppPopup();

        // 認証
        yield return null;

        yield return ScenePresenter.LoadSceneAsync(Constant.SceneName.Start);
        
        yield return ShowConfirmationOfTermsPopup();
        yield return ShowGDPRConfigPopup();
        SetTenjin();

        // 通知設定ポップアップ
        yield return ShowNotificationRequestPopup();

        // プログレスバーのアニメーション
        DOTween.To(() => _progress.fillAmount, x => _progress.fillAmount = x, 1f, 5f).SetEase(Ease.Linear).OnComplete(() => { _progress.fillAmount = 1f; _isCompleteLoad = true; });

        // ロード完了待ち
        yield return new WaitUntil(() => _isCompleteLoad is true);

        _isCompleteLoad = false;

        // タイトルに遷移しました
        Debug.Log("タイトル画面に遷移します");
        gameObject.SetActive(false);
    }

    private IEnumerator ShowForceUpdateAppPopup()
    {
        yield return new WaitWhile(() => Constant.IsForceUpdate);
    }

    /// <summary>
    /// オフラインを確認するポップアップを表示する
    /// </summary>
    private IEnumerator ShowOfflinePopup()
    {
        yield return new WaitForSeconds(1f);
        yield return new WaitUntil(() => Constant.IsCheckedOffline);
    }

    // 利用規約を確認するポップアップを表示
    private IEnumerator ShowConfirmationOfTermsPopup()
    {
        if (GameData.Instance.SuccessPrivacy == false)
            Instantiate(Resources.Load<GameObject>("Prefab/Popup/" + Popup.ConfirmationOfTermsPopup));
        yield return new WaitUntil(() =>
        {
            if (GameData.Instance.SuccessPrivacy == false)
            {
                return false;
            }

            // 規約に同意いただけない場合はアプリを終了する
            if (GameData.Instance.IsAgreePrivacy == false)
            {
#if UNITY_ANDROID
                Application.Quit();
#elif UNITY_IOS
                Application.Quit();
#endif

                // 未チェック時にタッチできないようにする
                ImmediatelyDeactivateController.Instance.Activate();
            }

            return true;
        });
    }

    // GDPRの設定を受けるポップアップを表示
    private IEnumerator ShowGDPRConfigPopup()
    {
        if (Constant.IsSetConfigGDPR == false)
            Instantiate(Resources.Load<GameObject>("Prefab/Popup/" + Popup.GDPRConfigPopup));
        yield return new WaitUntil(() => Constant.IsSetConfigGDPR);
    }

    private void SetTenjin()
    {
        GRGameManager.Instance.AnalyticsService.LogGDPRAdConsent(Constant.IsAdConsent); // GDPR
        GRGameManager.Instance.AnalyticsService.LogGDPRAdUserData(Constant.IsAdUserData, Constant.IsAdPersonalisation); // GDPR
        GRGameManager.Instance.AnalyticsService.LogGDPRAnalyticsConsent(Constant.IsAnalytics); // GDPR
        TenjinSdk.Instance.LogGDPRConsent(Constant.IsAdConsent, Constant.IsAdUserData, Constant.IsAdPersonalisation, Constant.IsAnalytics); // GDPR

        // アトリビューション追跡の制御 受け取ったデータを元にTenjinSDKをセットアップ
        GRGameManager.Instance.AnalyticsService.ActivateAttributionTracking(Constant.IsSetAttribution);
        if (Constant.IsSetAttribution)
        {
            TenjinSdk.Instance.SetupSdk();
            
#if UNITY_ANDROID
            IronSourceManager.Instance.SetLevelPlayInitializedAction(() =>
            {
                TenjinSdk.Instance.SendAdRevenueEvent();
            });
#elif UNITY_IOS
            AdMobManager.Instance.SetInitState(TenjinManager.SendAdMobEvent);
#endif
        }
    }

    // 通知設定に誘導するポップアップを表示
    private IEnumerator ShowNotificationRequestPopup()
    {
#if UNITY_ANDROID
        yield break;
#endif
        if (GameData.Instance.IsCheckedNotification == false)
            GRGameManager.Instance.PushService.RequestPermission();
        yield return new WaitUntil(() => GameData.Instance.IsCheckedNotification);
        GameData.Instance.Save();
    }
}

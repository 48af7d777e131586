#if DEBUG_MENU

using UnityEngine;

namespace DebugMenu
{
    public class Ad : Menu
    {
        protected override void Awake()
        {
            base.Awake();
            var defaultHeader = new DebugListItem("ローダーバナー広告表示", false, ShowHeaderBanner);
            var defaultFooter = new DebugListItem("フッターバナー広告表示", false, ShowFooterBanner);
            var showInterstitialAd = new DebugListItem("インタースティシャル広告", false, ShowInterstitialAd);
            var showAppOpenAd = new DebugListItem("アプリオープン広告", false, ShowAppOpenAd);
            var showRewardVideoAd = new DebugListItem("リワード動画広告", false, ShowRewardVideoAd);
            _items.Add(defaultHeader);
            _items.Add(defaultFooter);
            _items.Add(showInterstitialAd);
            _items.Add(showAppOpenAd);
            _items.Add(showRewardVideoAd);
        }

        public override void Show()
        {
            base.Show();
        }

        private void ShowHeaderBanner(bool isOn)
        {
#if UNITY_EDITOR
#else
			if (isOn)
			{
				GRGameManager.Instance.AdService.ShowRectangleBanner();
			}
			else
			{
				GRGameManager.Instance.AdService.HideRectangleBanner();
			}
#endif
        }

        private void ShowFooterBanner(bool isOn)
        {
#if UNITY_EDITOR
#else
			if (isOn)
			{
				GRGameManager.Instance.AdService.ShowBannerBottom();
			}
			else
			{
				GRGameManager.Instance.AdService.HideBannerBottom();
			}
#endif
        }

        private void ShowInterstitialAd()
        {
#if UNITY_EDITOR
        Debug.Log("Show Interstitial");
#else
            var showLog = new DebugForDelegate
            {
                InstanceObject = this,
                MethodName = "PrintLog",
                Args = new object[] { "ShowAd Interstitial" },
                InstanceType = GetType()
            };
            PostEvent(showLog);
        
            GRGameManager.Instance.AdService.ShowFullScreenAd(() =>
            {
                var closeLog = new DebugForDelegate
                {
                    InstanceObject = this,
                    MethodName = "PrintLog",
                    Args = new object[] { "OnClose Interstitial" },
                    InstanceType = GetType()
                };
                PostEvent(closeLog);
            });
#endif
        }

        private void ShowAppOpenAd()
        {
#if UNITY_EDITOR
        Debug.Log("Show NativeInter");
#else
            var showLog = new DebugForDelegate
            {
                InstanceObject = this,
                MethodName = "PrintLog",
                Args = new object[] { "App Open" },
                InstanceType = GetType()
            };
            PostEvent(showLog);
            GRGameManager.Instance.AdService.ShowAppOpenAd();
#endif
        }

        private void SetShowAds(bool isOn)
        {
#if UNITY_EDITOR
#else
			GRGameManager.Instance.AdService.IsShowInterstitialAds = isOn;
#endif
        }

        private void ShowRewardVideoAd()
        {
#if UNITY_EDITOR
            Debug.Log("Show RewardVideo");
#else
            var showLog = new DebugForDelegate
            {
                InstanceObject = this,
                MethodName = "PrintLog",
                Args = new object[] { "ShowAd RewardVideo" },
                InstanceType = GetType()
            };
            PostEvent(showLog);
            var closeLog = new DebugForDelegate
            {
                InstanceObject = this,
                MethodName = "PrintLog",
                Args = new object[] { "OnClose RewardVideo" },
                InstanceType = GetType()
            };
            GRGameManager.Instance.AdService.ShowRewardVideoAd(() =>
            {
                PostEvent(closeLog);
            });
#endif
        }

        private void PrintLog(string msg)
        {
            Debug.Log(msg);
        }
    }
}
#endif

using GameDevWare.Serialization;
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
				AdManager.Instance.ShowDefaultHeader();
			}
			else
			{
				AdManager.Instance.HideDefaultHeader();
			}
#endif
        }

        private void ShowFooterBanner(bool isOn)
        {
#if UNITY_EDITOR
#else
			if (isOn)
			{
				AdManager.Instance.ShowDefaultFooter();
			}
			else
			{
				AdManager.Instance.HideDefaultFooter();
			}
#endif
        }

        private void ShowInterstitialAd()
        {
#if UNITY_EDITOR
        Debug.Log("Show Interstitial");
#else
            var eventdfd = new DebugForDelegate
            {
                InstanceObject = this,
                MethodName = "PrintLog",
                Args = new object[] { "ShowAd", "Interstitial" },
                InstanceType = GetType()
            };
            PostEvent(eventdfd);
        
            AdManager.Instance.Inter.Show(_ =>
            {
                var nativedfd = new DebugForDelegate
                {
                    InstanceObject = AdManager.Instance.MapleManager.InterstitialAd,
                    MethodName = "OnClose",
                    InstanceType = AdManager.Instance.MapleManager.InterstitialAd.GetType()
                };
                PostEvent(nativedfd);
            });
#endif
        }

        private void ShowAppOpenAd()
        {
#if UNITY_EDITOR
        Debug.Log("Show NativeInter");
#else
            var eventdfd = new DebugForDelegate
            {
                InstanceObject = this,
                MethodName = "PrintLog",
                Args = new object[] { "App Open" },
                InstanceType = GetType()
            };
            PostEvent(eventdfd);
#endif
        }

        private void SetShowAds(bool isOn)
        {
#if UNITY_EDITOR
#else
			AdManager.Instance.IsShowInterstitialAds = isOn;
#endif
        }

        private void ShowRewardVideoAd()
        {
#if UNITY_EDITOR
            Debug.Log("Show RewardVideo");
#else
            var eventdfd = new DebugForDelegate
            {
                InstanceObject = this,
                MethodName = "PrintLog",
                Args = new object[] { "ShowAd", "RewardVideo" },
                InstanceType = GetType()
            };
            PostEvent(eventdfd);
            var dfd = new DebugForDelegate
            {
                InstanceObject = AdManager.Instance.Reward,
                MethodName = "OnClose",
                InstanceType = AdManager.Instance.Reward.GetType()
            };
            AdManager.Instance.Reward.Show(_ =>
            {
                PostEvent(dfd);
            });
#endif
        }

        private void PrintLog(string msg)
        {
            Debug.Log(msg);
        }
    }
}

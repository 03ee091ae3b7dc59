/*
 * Wraps Heyzap ads. The constructor starts the SDK with the publisher id, prefetches video and
 * rewarded ads, and registers one listener that runs a pending reward callback. Interstitials are
 * gated by per-position show rates read as JSON from Heyzap's remote data, with every rate falling
 * back to 100. Banners and rewarded videos pass straight through to the SDK.
 */
using System;
using Heyzap;
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Holds percentages that gate interstitials at the start, middle and end positions, each
    /// defaulting to 100.
    /// </summary>
    [Serializable]
    public class RemoteData
    {
        public int startRate = 100;

        public int middleRate = 100;

        public int endRate = 100;
    }

	/// <summary>
	/// 广告管理器，对各平台的广告接口进行包装
	/// </summary>
	public class AdsManager
	{
		private static string ShowAdsKey = "DONT_SHOW_ADS";

        private Action rewardVideoCallback;

        /// <summary>
        /// 构造函数里进行初始化
        /// </summary>
        public AdsManager(string publisherId)
        {
            HeyzapAds.Start(publisherId, 0);
            HZIncentivizedAd.Fetch();
            HZVideoAd.Fetch();
            HZIncentivizedAd.Fetch();
            HZIncentivizedAd.AdDisplayListener listener = (adState, tag) =>
            {
                // The callback is cleared after it runs, so a repeated completion event cannot
                // reward twice. Other ad states are ignored.
                if (adState.Equals("incentivized_result_complete") && rewardVideoCallback != null)
                {
                    rewardVideoCallback();
                    rewardVideoCallback = null;
                }
            };
            HZIncentivizedAd.SetDisplayListener(listener);
        }

        /// <summary>
        /// 请求插播广告
        /// </summary>
        public void RequestInterstitial(AdsPosition position)
        {
            RemoteData remoteConfigData = GetRemoteConfigData();

            // Int Range(0, 100) yields 0 to 99, and the ad is skipped only when the roll exceeds
            // the rate. With startRate 30, rolls 0 to 30 pass, which is 31 of 100. A rate of 99 or
            // more always passes, and a negative rate never does.
            int random = UnityEngine.Random.Range(0, 100);

            switch (position)
            {
                case AdsPosition.GameStart:
                    if (random > remoteConfigData.startRate)
                    {
                        return;
                    }
                    break;
                case AdsPosition.GameMiddle:
                    if (random > remoteConfigData.middleRate)
                    {
                        return;
                    }
                    break;
                case AdsPosition.GameEnd:
                    if (random > remoteConfigData.endRate)
                    {
                        return;
                    }
                    break;
                default:
                    break;
            }

            // A video is preferred over a static interstitial. If neither is loaded, nothing is
            // shown.
            if (HZVideoAd.IsAvailable())
            {
                HZVideoAd.Show();
            }
            else if (HZInterstitialAd.IsAvailable())
            {
                HZInterstitialAd.Show();
            }
        }

		/// <summary>
		/// 是否在屏幕顶部显示
		/// </summary>
		public void ShowBanner(bool top)
		{
            HZBannerShowOptions options = new HZBannerShowOptions();
            options.Position = top ? "top" : "bottom";
            HZBannerAd.ShowWithOptions(options);
		}

        /// <summary>
        /// 隐藏广告条
        /// </summary>
        public void HideBanner()
        {
            HZBannerAd.Hide();
        }
        
        /// <summary>
        /// 显示激励视频广告
        /// </summary>
        public void ShowRewardAds(Action completeCallback)
        {
            // This replaces any earlier pending callback. The callback stays stored even when no
            // ad is available to show.
            this.rewardVideoCallback = completeCallback;
            if (HZIncentivizedAd.IsAvailable())
            {
                HZIncentivizedAd.Show();
            }
        }

        private RemoteData GetRemoteConfigData()
        {
            string dataStr = HeyzapAds.GetRemoteData();
            RemoteData data = new RemoteData();
            // Empty or missing remote data keeps all three rates at 100.
            if (!string.IsNullOrEmpty(dataStr))
            {
                data = JsonUtility.FromJson<RemoteData>(dataStr);
            }
            return data;
        }
    }
}

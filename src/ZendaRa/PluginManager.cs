using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using Heyzap;
using UnityEngine;
using UnityEngine.SceneManagement;
using Umeng;

namespace ZendaRa
{
    [Serializable]
    public class PluginManagerConfig
    {
        //umeng
        [Header("umeng")]
        public string umengAppKey;

        public string umengPlatform;

		//排行榜
		[Header("leaderboard")]
		public string androidLeaderBoardKey;

		public string iosLeaderBoardKey;


        //heyzap
        [Header("heyzap")]
        public string heyzapPublisherId;

        public bool showHeyzapTestsuit;


		[Header("开发者邮件")]
		public string developerEmail;

		[Header("ios app id")]
		public string iosAppId;
    }
	
	/// <summary>
	/// 整合所有Plugin
	/// </summary>
	public class PluginManager : MonoBehaviour
	{
		private static PluginManager instance;
		
		private static string ShowAdsKey = "DONT_SHOW_ADS";
        
        private bool adsDisable = false;

        private AdsManager adsManager;

        public static PluginManager Instance
        {
            get { return instance; }
        }

        private void Awake()
        {
            instance = this;
        }

        public bool AdsDisable
        {
            get { return adsDisable; }
        }

		private void Start()
		{
            PluginManagerConfig pluginConfig = ZendaRaData.Instance.pluginManagerConfig;
            if (PlayerPrefs.HasKey(ShowAdsKey))
            {
                adsDisable = true;
            }

            adsManager = new AdsManager(pluginConfig.heyzapPublisherId);
            //google play 排行榜
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
			PlayGamesPlatform.InitializeInstance(config);
			PlayGamesPlatform.DebugLogEnabled = true;
			PlayGamesPlatform.Activate();
			Social.localUser.Authenticate((bool success) =>
				                              {
					if (success)
                    {
                        Debugx.Log("You've successfully logged in");
                    }
                    else
                    {
                        Debugx.Log("Login failed for some reason");
                    }
                });

            //uemng统计
            Umeng.Analytics.StartWithAppKeyAndChannelId(pluginConfig.umengAppKey, pluginConfig.umengPlatform);
            
            //heyzap
            if (pluginConfig.showHeyzapTestsuit)
            {
                HeyzapAds.ShowMediationTestSuite();
            }
		}

        /// <summary>
        /// 请求插播广告
        /// </summary>
        public void RequestInterstitial(AdsPosition position)
        {
            if (!adsDisable)
            {
                adsManager.RequestInterstitial(position);
            }
        }

        public void ShowBanner(bool top)
        {
            adsManager.ShowBanner(top);
        }

        public void HideBanner()
        {
            adsManager.HideBanner();
        }
        
        public void ShowRewardAds(Action cb)
        {
            adsManager.ShowRewardAds(cb);
        }

        public void SetDontShowAds()
        {
            adsDisable = true;
            PlayerPrefs.SetInt(ShowAdsKey, 0);
        }

        /// <summary>
        /// 显示游戏中心排行榜
        /// </summary>
        public void ShowLeaderBoard()
        {
			PlayGamesPlatform.Instance.ShowLeaderboardUI(ZendaRaData.Instance.pluginManagerConfig.androidLeaderBoardKey);
        }

        /// <summary>
        /// 汇报分数
        /// </summary>
        public void SubmitScore(int score)
        {
			string leadboardKey = string.Empty;
			
			#if UNITY_ANDROID
				leadboardKey = ZendaRaData.Instance.pluginManagerConfig.androidLeaderBoardKey;
			#elif UNITY_IOS
				leadboardKey = ZendaRaData.Instance.pluginManagerConfig.iosLeaderBoardKey;
			#endif
            if (Social.localUser.authenticated)
            {
                Social.ReportScore(score, leadboardKey, (success) =>
                                   {
                    if (success)
                    {
                        Debugx.Log("Update Score Success");
                    }
                    else
                    {
                        Debugx.Log("Update Score Fail");
                    }
                });
            }
        }

        /// <summary>
        /// 记录事件
        /// </summary>
        /// <param name="category">事件分类（最多允许支持 128 字节）</param>
        /// <param name="action">针对具体的动作（最多允许支持 128 字节）</param>
        /// <param name="lebel">事件的额外信息（最多允许支持 128 字节）</param>
        /// <param name="value">额外的自定义数值，该数值可以参与到友盟 SDK 提供的各种维度的自动统计中（取值范围：小于4,294,967,295的整数）</param>
        public void LogEvent(string category, string action, string lebel, long value)
        {
              
        }

		public void BuyProduct(string productId)
		{
			XJIAPManager.Instance.BuyProduct(productId);
		}
    }
}

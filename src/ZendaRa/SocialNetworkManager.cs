/*
 * Signs in to Google Play Games by configuring the platform with saved games enabled, activating
 * it, and authenticating the local user. Whatever the outcome, the callback first writes the
 * social network type and the local user's id and name into the shared network config, then
 * reports success or failure to the caller.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace ZendaRa
{
    public class SocialNetworkManager
    {
        public SocialNetworkManager()
        {
        }

        /// <summary>
        /// GooglePlay登录
        /// </summary>
        public void GooglePlayLogin(SocialNetworkType socialNetworkType, System.Action<bool> loginCallback)
        {
            PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
            PlayGamesPlatform.InitializeInstance(config);
            PlayGamesPlatform.DebugLogEnabled = true;
            PlayGamesPlatform.Activate();
            Social.localUser.Authenticate((bool success) =>
            {
                NetworkConfig networkConfig = ZendaRaData.Instance.networkConfig;
                networkConfig.socialNetworkType = socialNetworkType;
                networkConfig.userId = Social.localUser.id;
                networkConfig.userName = Social.localUser.userName;
                // The caller's callback runs before the log lines and is invoked without a null
                // check.
                loginCallback.Invoke(success);

                if (success)
                {
                    Debugx.Log("You've successfully logged in");
                }
                else
                {
                    Debugx.Log("Login failed for some reason");
                }
            });
        }
    }
}

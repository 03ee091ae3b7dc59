/*
 * Device and store helpers: the screen's aspect ratio, the store page to rate the game, and a
 * mail to the developer.
 */
using UnityEngine;

namespace ZendaRa
{
    public static class Utility
    {
        public static float DeviceAspect { get; set; }

        public static void RateUs()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
                Application.OpenURL("itms-apps://itunes.apple.com/app/id" + ZendaRaData.Instance.pluginManagerConfig.iosAppId);
            else
                Application.OpenURL("market://details?id=" + Application.identifier);
        }

        public static void SendEmail(string address)
        {
            Application.OpenURL("mailto:" + address);
        }
    }
}

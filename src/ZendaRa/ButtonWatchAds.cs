/*
 * Labels a rewarded-ad button from a localization key and, on click, asks PluginManager to show a
 * reward ad. When the reward callback fires, it counts the view on profile "0" and then calls
 * successEvent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZendaRa
{
    public class ButtonWatchAds : MonoBehaviour
    {
        const string adsUnAvailableKey = "19";

        public Button button;
        public Text buttonText;
        private string adsAvailableKey = string.Empty;

        public void Init(string ltlocalizationKey, Action successEvent)
        {
            adsAvailableKey = ltlocalizationKey;
            buttonText.text = LTLocalization.GetText(adsAvailableKey);
            var button = GetComponent<Button>();
            if (button == null)
            {
                UnityEngine.Debug.LogError("Ads Button 为空");
                return;
            }

            // Calling Init again replaces the previous handler, so only the latest successEvent
            // runs.
            button.onClick.RemoveAllListeners();
            button.onClick.AddListener(delegate
            {
                AudioManager.Instance.PlayTone("UI_Click");
                PluginManager.Instance.ShowRewardAds(delegate
                {
                    // Incremented before successEvent, so the callback sees the updated count.
                    GameData.Instance.profileDictionary["0"].AdsCount += 1;
                    if (successEvent != null) successEvent();
                });
            });
        }
    }
}

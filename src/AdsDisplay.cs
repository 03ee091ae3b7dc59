/*
 * Shows the first profile's watched-ad count in coinText and lets watchAdsBtn start a reward ad.
 * When the ad reports completion, the count goes up by one, a "WatchAds_End" notification is
 * posted and the label refreshes. While enabled, the label font follows the current language and
 * Refresh listens to the profile's adsRefreshEvent, so count changes made elsewhere also update
 * the label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ZendaRa;

public class AdsDisplay : MonoBehaviour
{
	public Text coinText;
	public Button watchAdsBtn;

    void Start ()
    {
        Refresh();
		// Clearing listeners first keeps a single watchAds handler on the button.
		watchAdsBtn.onClick.RemoveAllListeners ();
		watchAdsBtn.onClick.AddListener (watchAds);
    }

    void watchAds ()
    {
        AudioManager.Instance.PlayTone("UI_Click");
		PluginManager.Instance.ShowRewardAds (adsFinshed);
    }

	void adsFinshed ()
	{       
		GameData.Instance.profileList [0].AdsCount++;
		Singleton<EventCenter>.Instance.PostNotification ("WatchAds_End", this, EventArgs.Empty);
		Refresh ();
	}

    public void Refresh ()
    {
        if (coinText != null)
            coinText.text = GameData.Instance.profileList[0].AdsCount.ToString();
    }

    void OnEnable ()
    {
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.English:
                coinText.font = Resources.Load<Font>("Fonts/Impact");
                break;
            default:
			    coinText.font = Resources.Load<Font>("Fonts/造字工房坚黑");
                break;
        }

        Refresh();
        GameData.Instance.profileList[0].adsRefreshEvent += Refresh;
    }

    void OnDisable ()
    {
        // The null check stops OnDisable from throwing when GameData.Instance no longer exists.
        if (GameData.Instance != null)
        {
            GameData.Instance.profileList[0].adsRefreshEvent -= Refresh;
        }
    }
}

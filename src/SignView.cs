/*
 * Shows a seven-day sign-in panel built from btns_daies, tras and yellows, which come from the
 * inspector and share one index per day. InitOnce labels each day and wires the handlers. OnEnter
 * refreshes the "DailyGift" claim timer and marks each day button as claimed, claimable or locked;
 * OnExit destroys the panel. Every day button grants the reward for the day after the timer's
 * ContinuePeriods, not for its own position, and then calls Claim on the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class SignView : BaseView
{
    Transform m_transform;
    Text title;
    GameObject titleImg;
    Button btn_close;

    List<SignInData> signInDataList;

    /// <summary>
    /// Each of the three arrays needs at least seven entries, because GetElements reads indexes 0
    /// to 6 of each.
    /// </summary>
    public Button[] btns_daies;
    public Transform[] tras;
    public Transform[] yellows;

    /// <summary>
    /// Named copies of the first seven array entries, which the per-day click handlers capture.
    /// </summary>
    Button day1, day2, day3, day4, day5, day6, day7;

    Transform mask1, mask2, mask3, mask4, mask5, mask6, mask7;
    Transform yellow1, yellow2, yellow3, yellow4, yellow5, yellow6, yellow7;
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        GetElements();
        SetActive();
    }
    void SetActive()
    {
        // Listeners are cleared before adding, so running this again does not make one click grant
        // the reward twice.
        day1.onClick.RemoveAllListeners();
        day2.onClick.RemoveAllListeners();
        day3.onClick.RemoveAllListeners();
        day4.onClick.RemoveAllListeners();
        day5.onClick.RemoveAllListeners();
        day6.onClick.RemoveAllListeners();
        day7.onClick.RemoveAllListeners();

        day1.onClick.AddListener(delegate
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            day1.interactable = false;
            // Scaling the mask up and the highlight down to zero shows the day as claimed at once,
            // without waiting for ButtonRefs.
            mask1.transform.localScale = Vector3.one;
            yellow1.transform.localScale = Vector3.zero;
            ClaimTimerObject obj = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int i = obj.ContinuePeriods;
            // The reward index wraps every seven periods: a ContinuePeriods of 6 gives j = 0, and
            // -1 also gives j = 0.
            int j = (i + 1) % 7;
            // A goldCount of -1 skips the gold addition for that day.
            if (signInDataList[j].goldCount != -1)
            {
                GameData.Instance.profileList[0].Gold += signInDataList[j].goldCount;
            }
            GameData.Instance.profileList[0].Gold += signInDataList[j].diamondCount;
            // Claim comes after the reward is added, so ContinuePeriods still holds the value used
            // to pick j.
            obj.Claim();
        });
        day2.onClick.AddListener(delegate
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            day2.interactable = false;
            mask2.transform.localScale = Vector3.one;
            yellow2.transform.localScale = Vector3.zero;
            ClaimTimerObject obj = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int i = obj.ContinuePeriods;
            int j = (i + 1) % 7;
            if (signInDataList[j].goldCount != -1)
            {
                GameData.Instance.profileList[0].Gold += signInDataList[j].goldCount;
            }
            GameData.Instance.profileList[0].Gold += signInDataList[j].diamondCount;
            obj.Claim();
        });
        day3.onClick.AddListener(delegate
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            day3.interactable = false;
            mask3.transform.localScale = Vector3.one;
            yellow3.transform.localScale = Vector3.zero;
            ClaimTimerObject obj = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int i = obj.ContinuePeriods;
            int j = (i + 1) % 7;
            if (signInDataList[j].goldCount != -1)
            {
                GameData.Instance.profileList[0].Gold += signInDataList[j].goldCount;
            }
            GameData.Instance.profileList[0].Gold += signInDataList[j].diamondCount;
            obj.Claim();
        });
        day4.onClick.AddListener(delegate
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            day4.interactable = false;
            mask4.transform.localScale = Vector3.one;
            yellow4.transform.localScale = Vector3.zero;
            ClaimTimerObject obj = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int i = obj.ContinuePeriods;
            int j = (i + 1) % 7;
            if (signInDataList[j].goldCount != -1)
            {
                GameData.Instance.profileList[0].Gold += signInDataList[j].goldCount;
            }
            GameData.Instance.profileList[0].Gold += signInDataList[j].diamondCount;
            obj.Claim();
        });
        day5.onClick.AddListener(delegate
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            day5.interactable = false;
            mask5.transform.localScale = Vector3.one;
            yellow5.transform.localScale = Vector3.zero;
            ClaimTimerObject obj = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int i = obj.ContinuePeriods;
            int j = (i + 1) % 7;
            if (signInDataList[j].goldCount != -1)
            {
                GameData.Instance.profileList[0].Gold += signInDataList[j].goldCount;
            }
            GameData.Instance.profileList[0].Gold += signInDataList[j].diamondCount;
            obj.Claim();
        });
        day6.onClick.AddListener(delegate
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            day6.interactable = false;
            mask6.transform.localScale = Vector3.one;
            yellow6.transform.localScale = Vector3.zero;
            ClaimTimerObject obj = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int i = obj.ContinuePeriods;
            int j = (i + 1) % 7;
            if (signInDataList[j].goldCount != -1)
            {
                GameData.Instance.profileList[0].Gold += signInDataList[j].goldCount;
            }
            GameData.Instance.profileList[0].Gold += signInDataList[j].diamondCount;
            obj.Claim();
        });
        day7.onClick.AddListener(delegate
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            day7.interactable = false;
            mask7.transform.localScale = Vector3.one;
            yellow7.transform.localScale = Vector3.zero;
            ClaimTimerObject obj = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
            int i = obj.ContinuePeriods;
            int j = (i + 1) % 7;
            if (signInDataList[j].goldCount != -1)
            {
                GameData.Instance.profileList[0].Gold += signInDataList[j].goldCount;
            }
            GameData.Instance.profileList[0].Gold += signInDataList[j].diamondCount;
            // The seventh day also stores a dailygiftend flag in PlayerPrefs and posts
            // DAILYGIFT_END through the EventCenter before claiming.
            PlayerPrefs.SetInt("dailygiftend", 1);
            Singleton<EventCenter>.Instance.PostNotification("DAILYGIFT_END", this, System.EventArgs.Empty);
            obj.Claim();
        });
    }
    /// <summary>
    /// Refreshes the timer and takes i = ContinuePeriods % 7. It masks days 0..i, enables day i+1
    /// and disables the rest: i = 2 masks indexes 0 to 2 and enables index 3. When i is -1, nothing
    /// is masked and index 0 stays enabled even if the timer is not ready.
    /// </summary>
    public void ButtonRefs()
    {
        ClaimTimerObject obj = ClaimTimerHelper.Instance.GetClaimTimer("DailyGift");
        obj.Refresh();
        int i = obj.ContinuePeriods;
        i %= 7;
        for (int k = 0; k < btns_daies.Length; k++)
        {
            if (k <= i)
            {
                tras[k].localScale = Vector3.one;
                btns_daies[k].enabled = false;
                yellows[k].localScale = Vector3.zero;
            }
            else if (k == i + 1)
            {
                tras[k].localScale = Vector3.zero;
                btns_daies[k].enabled = true;
                // When the timer is not ready, the next day is switched back off, except in the i
                // = -1 case.
                if (!obj.IsReady && i != -1)
                {
                    btns_daies[k].enabled = false;
                    yellows[k].localScale = Vector3.zero;
                }
            }
            else
            {
                btns_daies[k].enabled = false;
                tras[k].localScale = Vector3.zero;
                yellows[k].localScale = Vector3.zero;
            }
        }

        // When the timer is not ready, every button from index 1 onward loses interactable and its
        // highlight, while index 0 keeps both.
        if (!obj.IsReady)
        {
            for (int k = 1; k < btns_daies.Length ; k++)
            {
                yellows[k].localScale = Vector3.zero;
                btns_daies[k].interactable = false;
            }
        }
    }
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        this.gameObject.SetActive(true);
        ButtonRefs();
       

    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // The panel is destroyed on exit instead of being deactivated.
        Destroy(this.gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }

    void GetElements()
    {
        m_transform = this.transform;
        title = m_transform.Find("box/box_title/Text").GetComponent<Text>();
        titleImg = m_transform.Find("box/box_title/Image").gameObject;
        btn_close = m_transform.Find("box/Button_close").GetComponent<Button>();


        title.text = LTLocalization.GetText("6");
        // Chinese shows the localized Text title; every other language shows the title image
        // instead.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                titleImg.SetActive(false);
                title.gameObject.SetActive(true);
                break;
            default:
                titleImg.SetActive(true);
                title.gameObject.SetActive(false);
                break;
        }

        // This is the list held by GameData, and it needs at least seven entries, because the loop
        // and the click handlers read it by index.
        signInDataList = GameData.Instance.signInDataList;

        day1 = btns_daies[0];
        day2 = btns_daies[1];
        day3 = btns_daies[2];
        day4 = btns_daies[3];
        day5 = btns_daies[4];
        day6 = btns_daies[5];
        day7 = btns_daies[6];

        mask1 = tras[0];
        mask2 = tras[1];
        mask3 = tras[2];
        mask4 = tras[3];
        mask5 = tras[4];
        mask6 = tras[5];
        mask7 = tras[6];

        yellow1 = yellows[0];
        yellow2 = yellows[1];
        yellow3 = yellows[2];
        yellow4 = yellows[3];
        yellow5 = yellows[4];
        yellow6 = yellows[5];
        yellow7 = yellows[6];


        for (int k = 0; k < btns_daies.Length; k++)
        {
            // Day labels use localization keys built from k + 7 padded to two digits: k = 0 gives
            // "1007" and k = 6 gives "1013".
            btns_daies[k].transform.Find("Text_day").GetComponent<Text>().text = LTLocalization.GetText("10" + (k + 7).ToString("D2"));
            // The coin count and icon are set only when goldCount is not -1; otherwise the
            // prefab's own text and sprite remain.
            if (signInDataList[k].goldCount != -1)
            {
                btns_daies[k].transform.Find("Text_coin").GetComponent<Text>().text = "x" + signInDataList[k].goldCount.ToString();
                btns_daies[k].transform.Find("diamonds").GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["signin"][signInDataList[k].icon];
            }

        }


        // Close plays the click tone and then pops the top context from the ContextManager.
        btn_close.onClick.AddListener(delegate
        {

            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Pop();
        });
    }


}

/*
 * Pairs a context for the HomeScene AdsRewardView prefab with a view that offers a rewarded ad.
 * Confirm plays a click and asks PluginManager to show the ad, with adsFinshed as its callback.
 * Cancel only plays a click and pops the context. The callback records a timestamp, adds to the
 * first profile's ad count and gold, then pops.
 */
using DG.Tweening;
using UnityEngine;

using UnityEngine.UI;
using ZendaRa;

public class AdsRewardContext : BaseContext
{

    public AdsRewardContext() : base(new ZendaRa.UIType("View/HomeScene/AdsRewardView"))
    {

    }



}




public class AdsRewardView : BaseView
{

    private Button yes;

    private Button no;

    private Button tickCheck;



    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        yes = transform.Find("bg/Button_confirm").GetComponent<Button>();
        no = transform.Find("bg/Button_cancel").GetComponent<Button>();

        yes.onClick.AddListener(()=> {
            AudioManager.Instance.PlayTone("UI_Click");
            PluginManager.Instance.ShowRewardAds(adsFinshed);
        });
        no.onClick.AddListener(()=> {
            AudioManager.Instance.PlayTone("UI_Click");
            ContextManager.Instance.Pop();
        });



    }


    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        Destroy(gameObject);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);

    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);

    }
    

/// <summary>
/// Saves the current TimeManager stamp under "stampKey". It then credits the first profile with one
/// more ad view and the gold amount in global data entry "17", and closes the popup.
/// </summary>
private void adsFinshed()
    {
        PlayerPrefs.SetInt("stampKey", TimeManager.Instance.TimeStamp);
        GameData.Instance.profileList[0].AdsCount++;
        GameData.Instance.profileList[0].Gold += (int)GameData.Instance.globalDataDictionary["17"].value;
        ContextManager.Instance.Pop();
    }


}

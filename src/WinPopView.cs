/*
 * Victory popup for the fight scene. Entering pauses TimeManager. If the cleared stage is the
 * furthest one unlocked, entering also advances the first profile's MainMissionProgress through
 * stageDataDictionary. InitOnce fills the localized labels, sets up the double-reward ad button
 * and the quit button, and remembers the current stage id. Quitting loads HomeScene with the map
 * mode set and resumes time, which releases the pause taken on entry.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
public class WinContext : BaseContext
{

    public WinContext() : base(new ZendaRa.UIType("View/FightScene/WinView"))
    {
    }
}



public class WinView : BaseView
{
    private ButtonWatchAds doubleRewardBtn;
    private Button confirmBtn;
    private Text titleText;
    private Text describeText;
    private Text coinNumberText;
    private Text doubleRewardText;
    private Text confirmText;
    private string currentStageId;
    private GameObject titleImg;
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        TimeManager.Instance.Pause(true);

        string mainMissionProgress = GameData.Instance.profileList[0].MainMissionProgress;
        // Both ids are parsed as int, so each must be numeric or int.Parse throws FormatException.
        // The dictionary lookups below still use the progress string as stored.
        int missionProgress = int.Parse(mainMissionProgress);
        int stageId = int.Parse(GunBloodGameData.Instance.currentStageId);
        // Replaying an earlier stage leaves progress unchanged. For example, progress "5", stage 5
        // and next "6" set progress to "6".
        if(stageId == missionProgress)
        {
            // A nextStageId of "-1" marks the last stage. Progress then stays on that stage's own
            // Id, and "ClearanceStage" is set to 1.
            if(GameData.Instance.stageDataDictionary[mainMissionProgress].nextStageId == "-1")
            {
                GameData.Instance.profileList[0].MainMissionProgress = GameData.Instance.stageDataDictionary[mainMissionProgress].Id;
                PlayerPrefs.SetInt("ClearanceStage", 1);
            }
            else
            {
                GameData.Instance.profileList[0].MainMissionProgress = GameData.Instance.stageDataDictionary[mainMissionProgress].nextStageId;
            }
        }
    }


    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
    }
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        doubleRewardBtn = transform.Find("WinViewBG/ButtonWatchADs").GetComponent<ButtonWatchAds>();
        confirmBtn = transform.Find("WinViewBG/ButtonQuit").GetComponent<Button>();

        titleText = transform.Find("WinViewBG/box_title/title").GetComponent<Text>();
        describeText = transform.Find("WinViewBG/bg/Description").GetComponent<Text>();
        coinNumberText = transform.Find("WinViewBG/bg/CoinNum").GetComponent<Text>();
        doubleRewardText = transform.Find("WinViewBG/ButtonWatchADs/Text").GetComponent<Text>();
        confirmText = transform.Find("WinViewBG/ButtonQuit/Text").GetComponent<Text>();
         titleImg = transform.Find("WinViewBG/box_title/Image").gameObject;
         AudioManager.Instance.PlayTone("shengli");
        titleText.text = "22".GetText();
        describeText.text = "1026".GetText();
        confirmText.text = "1018".GetText();

        doubleRewardBtn.Init("18", GetDoubleReward);
        confirmBtn.onClick.AddListener(OnClickQuit);
        currentStageId = GunBloodGameData.Instance.currentStageId;
    }

    private void GetDoubleReward()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // Disabling the Button and swapping to the gray sprite stops further clicks on it and
        // shows it as used.
        doubleRewardBtn.GetComponent<Button>().enabled = false;
        doubleRewardBtn.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
    }

    private void OnClickQuit()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
        // The mode is a static field, so the setting outlives this view.
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
        TimeManager.Instance.UnPause(true);
    }



}

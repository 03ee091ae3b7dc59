/*
 * Presents a lift panel with four floor buttons, each starting a main-mission fight for a fixed
 * stage id, and a return button that closes the panel. InitOnce finds the buttons under bg, shifts
 * their heights on low device aspects, and wires the clicks. A floor click locks the panel, and
 * EnterFloorStage then waits half a second, writes the stage and mode into GunBloodGameData and
 * loads FightScene. OnEnter pauses TimeManager, and OnExit unpauses it before destroying the view.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class LiftView : BaseView
{
    private Button btn1F;
    private Button btnB1;
    private Button btnB2;
    private Button btnB3;
    private Button returnBtn;


    public LiftView()
    {

    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        btn1F = transform.Find("bg/1FBtn").GetComponent<Button>();
        btnB1 = transform.Find("bg/B1Btn").GetComponent<Button>();
        btnB2 = transform.Find("bg/B2Btn").GetComponent<Button>();
        btnB3 = transform.Find("bg/B3Btn").GetComponent<Button>();
        returnBtn = transform.Find("bg/return").GetComponent<Button>();


        // With a DeviceAspect below 1.45, such as 1.33, the buttons are spread vertically while x
        // and z stay the same: 1F moves up 85 units, B1 up 40, B2 down 20 and B3 down 75.
        if (Utility.DeviceAspect < 1.45f)
        {
            btn1F.transform.localPosition = new Vector3(btn1F.transform.localPosition.x, btn1F.transform.localPosition.y + 85, btn1F.transform.localPosition.z);
            btnB1.transform.localPosition = new Vector3(btnB1.transform.localPosition.x, btnB1.transform.localPosition.y + 40, btnB1.transform.localPosition.z);
            btnB2.transform.localPosition = new Vector3(btnB2.transform.localPosition.x, btnB2.transform.localPosition.y - 20, btnB2.transform.localPosition.z);
            btnB3.transform.localPosition = new Vector3(btnB3.transform.localPosition.x, btnB3.transform.localPosition.y - 75, btnB3.transform.localPosition.z);
        }
        btn1F.onClick.AddListener(() =>
        {
            // returnBtn.enabled doubles as a one-shot lock: the first floor press clears it, so
            // later presses on any floor button, and on the disabled return button, do nothing
            // while the load is pending.
            if (!returnBtn.enabled) return;
            // Undoes the pause set in OnEnter before the delayed load starts.
            TimeManager.Instance.UnPause(true);
            returnBtn.enabled = false;
            // Shows the pressed sprite from the LiftSprite collection; nothing in this class sets
            // it back.
            btn1F.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["LiftSprite"]["liftBtnPress"];
            AudioManager.Instance.PlayTone("UI_Click");
            StartCoroutine(EnterFloorStage("2001"));
        });
        btnB1.onClick.AddListener(() =>
        {
            if (!returnBtn.enabled) return;
            TimeManager.Instance.UnPause(true);
            returnBtn.enabled = false;
            btnB1.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["LiftSprite"]["liftBtnPress"];
            AudioManager.Instance.PlayTone("UI_Click");
            StartCoroutine(EnterFloorStage("1099"));
        });
        btnB2.onClick.AddListener(() =>
         {
             if (!returnBtn.enabled) return;
             TimeManager.Instance.UnPause(true);
             returnBtn.enabled = false;
             btnB2.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["LiftSprite"]["liftBtnPress"];
             AudioManager.Instance.PlayTone("UI_Click");
             StartCoroutine(EnterFloorStage("1098"));
         });
        btnB3.onClick.AddListener(() =>
        {
            if (!returnBtn.enabled) return;
            TimeManager.Instance.UnPause(true);
            returnBtn.enabled = false;
            btnB3.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["LiftSprite"]["liftBtnPress"];
            AudioManager.Instance.PlayTone("UI_Click");
            StartCoroutine(EnterFloorStage("1097"));
        });
        returnBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            Singleton<ContextManager>.Instance.Pop();
        });
    }

    /// <summary>
    /// Waits 0.5 seconds, then stores the stage id and MainMission mode in GunBloodGameData before
    /// asking SMSceneManager for FightScene, so the data is in place before the load call.
    /// </summary>
    private IEnumerator EnterFloorStage(string id)
    {
        yield return new WaitForSeconds(0.5f);
        GunBloodGameData.Instance.currentStageId = id;
        GunBloodGameData.Instance.currentGameMode = GameMode.MainMission;
        Singleton<SMSceneManager>.Instance.LoadScreen("FightScene");
    }

    public override void OnEnter(BaseContext context)
    {
        // Pauses time before the base enter logic runs; each floor click and OnExit call UnPause
        // to balance it.
        TimeManager.Instance.Pause(true);
        base.OnEnter(context);
        gameObject.SetActive(true);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        TimeManager.Instance.UnPause(true);
        // The view object is destroyed on exit rather than deactivated.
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
}

/*
 * Drives the in-fight HUD: it wires the pause and bag buttons, shows the normal or endless panel
 * by game mode, slides a stage tip in and back out, keeps gold and kill-count labels current, and
 * turns raw touches into the player's attack button state each frame. Game events reach it through
 * EventCenter listeners that OnEnable adds and OnDisable removes, so the handlers run only while
 * the view is enabled. Update uses MainPlayer, which is set only in InitOnce. Win, fail, lift and
 * stats outcomes push further contexts or load the home scene after short Invoke delays, and
 * picked treasures fly as pooled icons toward the bag position captured by Init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ZendaRa;
using ZendaRa.StrategyGameKit;
using Spine;
using Spine.Unity;

public class FightView : BaseView
{
    /// <summary>
    /// Set to the enabled view in OnEnable and cleared in OnDisable, so it is null whenever the
    /// view is disabled.
    /// </summary>
    public static FightView Instance;

    private Button pauseBtn;

    private GameObject normalObj;
    private GameObject endlessObj;

    private Button packageBtn;
    private Button endlessPackageBtn;
    private Text GoldText;
    private Text endlessGoldText;

    private Text endlessKillEnemyCount;

    private Text TipText;
    /// <summary>
    /// Resting local X of the tip text, read in InitOnce before any tween moves it; DisplayTip
    /// slides the text back to this value.
    /// </summary>
    private float TipTextPosX;

    private GameObject clearObj;

    SkeletonAnimation skeletonAnimation;

    /// <summary>
    /// Target local position for treasure icons in GenerateTreasure; it stays Vector3.zero until
    /// the Init coroutine copies the bag target's position.
    /// </summary>
    private Vector3 UI_bagpack_position;

    private RectTransform UI_package;

    string stageId;

    private Player MainPlayer;
    /// <summary>
    /// Reused buffer for the kill line, cleared and refilled every tenth frame in LateUpdate.
    /// </summary>
    private StringBuilder endlessKillEnemyCountText = new StringBuilder(12);
    private string killText = LTLocalization.GetText("16") + ":   ";

    /// <summary>
    /// 总击杀计数
    /// </summary>
    private string totalKillText;

    /// <summary>
    /// Phase of the last touch in Update that was not over UI; it persists between frames but is
    /// only read when HasFingerPressAttackButton is true.
    /// </summary>
    private TouchPhase attackButtonTouchPhase;
    private Touch attackButtonTouch;

    void OnEnable()
    {
        Instance = this;
        // Every AddListener here has a RemoveListener in OnDisable with the same event name and
        // handler; adding an event means adding both.
        Singleton<EventCenter>.Instance.AddListener("GAME_WIN", OnGameWin);
        Singleton<EventCenter>.Instance.AddListener("GAME_FAIL", OnGameFail);
        Singleton<EventCenter>.Instance.AddListener("CHANGE_GOLD", OnGoldChange);
        Singleton<EventCenter>.Instance.AddListener("LIFT", OnReceiveMessage);
        Singleton<EventCenter>.Instance.AddListener("PICK_TREASURE", OnPickMessage);
        Singleton<EventCenter>.Instance.AddListener("STAGE_RESTART", OnStageMessage);
    }

    void OnDisable()
    {
        Instance = null;
        Singleton<EventCenter>.Instance.RemoveListener("GAME_WIN", OnGameWin);
        Singleton<EventCenter>.Instance.RemoveListener("GAME_FAIL", OnGameFail);
        Singleton<EventCenter>.Instance.RemoveListener("CHANGE_GOLD", OnGoldChange);
        Singleton<EventCenter>.Instance.RemoveListener("LIFT", OnReceiveMessage);
        Singleton<EventCenter>.Instance.RemoveListener("PICK_TREASURE", OnPickMessage);
        Singleton<EventCenter>.Instance.RemoveListener("STAGE_RESTART", OnStageMessage);
    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        packageBtn = transform.Find("normal/package").GetComponent<Button>();
        endlessPackageBtn = transform.Find("endless/package").GetComponent<Button>();
        pauseBtn = transform.Find("Button_stop").GetComponent<Button>();
        normalObj = transform.Find("normal").gameObject;
        endlessObj = transform.Find("endless").gameObject;
        GoldText = transform.Find("normal/box_gold/Text").GetComponent<Text>();
        endlessGoldText = transform.Find("endless/box_gold/Text").GetComponent<Text>();
        endlessKillEnemyCount = transform.Find("endless/killEnemyCount").GetComponent<Text>();
        TipText = transform.Find("Tip").GetComponent<Text>();
        UI_package = transform.Find("bagpackTarget").GetComponent<RectTransform>();
        // Read before the DOLocalMoveX tween below starts, so it holds the resting position.
        TipTextPosX = TipText.transform.localPosition.x;

        pauseBtn.onClick.AddListener(delegate { OnClickButtonPause(); });
        // On narrow screens, for example 4:3 where the aspect is about 1.33, the kill counter
        // moves 360 units left; any aspect above 1.45 keeps the layout position.
        if (Utility.DeviceAspect <= 1.45f)
        {
            endlessKillEnemyCount.transform.localPosition = new Vector3(
                endlessKillEnemyCount.transform.localPosition.x - 360f,
                endlessKillEnemyCount.transform.localPosition.y,
                endlessKillEnemyCount.transform.localPosition.z);
        }
        totalKillText = LTLocalization.GetText("40") + ":   ";
        // Only the bag button of the active mode's panel gets a click handler.
        if (GunBloodGameData.Instance.currentGameMode == GameMode.Normal)
        {
            packageBtn.onClick.AddListener(delegate { OnClickButtonPackag(); });
        }
        else
        {
            endlessPackageBtn.onClick.AddListener(delegate { OnClickButtonPackag(); });
        }
        stageId = GunBloodGameData.Instance.currentStageId;
        TipText.text = string.Empty;
        // A grade of "-1" hides the tip; any other grade is shown, with " F" appended unless it is
        // B1, B2 or B3, so a grade G reads "G F" while "B2" reads "B2".
        if (GameData.Instance.stageDataDictionary[stageId].Grade != "-1")
        {
            if (GameData.Instance.stageDataDictionary[stageId].Grade != "B1" && GameData.Instance.stageDataDictionary[stageId].Grade != "B2" && GameData.Instance.stageDataDictionary[stageId].Grade != "B3")
            {
                TipText.text = GameData.Instance.stageDataDictionary[stageId].Grade + " F";
            }
            else
            {
                TipText.text = GameData.Instance.stageDataDictionary[stageId].Grade;
            }
            // Slides the tip to X = -600 over 5 seconds; on completion DisplayTip holds it for 2
            // seconds and slides it back.
            TipText.transform.DOLocalMoveX(-600, 5).OnComplete(() =>
            {
                StartCoroutine(DisplayTip());
            });
        }
        else
        {
            TipText.gameObject.SetActive(false);
        }

        this.MainPlayer = GunBloodGameData.Instance.MainPlayer;
        // Touch is a struct, so this stores a copy taken now; later assignments to
        // MainPlayer.Input.AttackButtonTouch in Update do not change this field.
        attackButtonTouch = MainPlayer.Input.AttackButtonTouch;

        // The clear banner is instantiated once under this view, scaled up 100 times, and stays
        // hidden until DisplayClear shows it.
        GameObject go = Resources.Load("View/FightScene/clear") as GameObject;
        this.clearObj = GameObject.Instantiate(go, this.transform);
        this.clearObj.transform.localScale = Vector3.one * 100;
        this.skeletonAnimation = this.clearObj.GetComponent<SkeletonAnimation>();
        this.clearObj.SetActive(false);
        StartCoroutine(Init());

    }

    /// <summary>
    /// Polls each frame until the bag target RectTransform is found, then stores its local position
    /// for GenerateTreasure.
    /// </summary>
    private IEnumerator Init()
    {
        while (UI_package == null)
        {
            if (UI_package == null)
            {
                UI_package = transform.Find("bagpackTarget").GetComponent<RectTransform>();
                yield return null;
            }
            else
            {
                UI_bagpack_position = UI_package.localPosition;
            }
        }
        UI_bagpack_position = UI_package.localPosition;
    }

    private void HidePauseBtn(object sender, EventArgs e)
    {
        pauseBtn.gameObject.SetActive(false);
    }

    private void OnClickButtonPause()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new PauseContext());
    }

    private void OnClickButtonPackag()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Push(new PackageContext());
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        // Exactly one of the two panels is active; the endless kill text set here is overwritten
        // by the next LateUpdate.
        if (GunBloodGameData.Instance.currentGameMode == GameMode.Normal)
        {
            normalObj.SetActive(true);
            endlessObj.SetActive(false);
        }
        else
        {
            normalObj.SetActive(false);
            endlessObj.SetActive(true);
            endlessKillEnemyCount.text = totalKillText + ":   " + GunBloodGameData.Instance.EndlessTotalFuck;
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

    void OnGoldChange(object sender, EventArgs e)
    {
        // Both panels get the same total, so whichever panel is visible is current.
        GoldText.text = endlessGoldText.text = DropPackManager.Instance.GetTotalGold().ToString();
    }

    void LateUpdate()
    {
        // Runs only on frames whose count divides by 10, such as 10, 20 and 30.
        if (Time.frameCount % 10 == 0)
        {
            // Remove clears the buffer in place before the new line is appended.
            endlessKillEnemyCountText.Remove(0, endlessKillEnemyCountText.Length);
            endlessKillEnemyCountText.Append(killText);
            endlessKillEnemyCountText.Append(GunBloodGameData.Instance.EndlessTotalFuck);
            endlessKillEnemyCount.text = endlessKillEnemyCountText.ToString();
        }
        // Runs every frame after the block above, so this string is what the label holds when
        // LateUpdate ends.
        endlessKillEnemyCount.text = totalKillText + GunBloodGameData.Instance.EndlessTotalFuck;
    }

    void Update()
    {
        // While paused, the attack input keeps whatever state the last unpaused frame left.
        if (TimeManager.Instance.IsPaused)
            return;

        // Reset each frame; it becomes true only if some touch is not over a UI element, so
        // touches on buttons never count as attack presses.
        MainPlayer.Input.HasFingerPressAttackButton = false;
        // Later touches overwrite earlier ones, so with two free fingers the one with the higher
        // index decides the phase.
        for (int i = 0; i < Input.touchCount; i++)
        {
            if (!EventSystem.current.IsPointerOverGameObject(Input.GetTouch(i).fingerId))
            {
                MainPlayer.Input.HasFingerPressAttackButton = true;
                MainPlayer.Input.AttackButtonTouch = Input.GetTouch(i);
                attackButtonTouchPhase = Input.GetTouch(i).phase;
            }
        }
        // Began gives DOWN, Moved or Stationary gives HELD, Ended or Canceled gives UP; with no
        // free touch ActionButton keeps its previous value.
        if (MainPlayer.Input.HasFingerPressAttackButton)
        {
            if (attackButtonTouchPhase == TouchPhase.Began)
            {
                MainPlayer.Input.ActionButton = ButtonState.DOWN;
            }
            if (attackButtonTouchPhase == TouchPhase.Moved || attackButtonTouchPhase == TouchPhase.Stationary)
            {
                MainPlayer.Input.ActionButton = ButtonState.HELD;
            }
            if (attackButtonTouchPhase == TouchPhase.Ended || attackButtonTouchPhase == TouchPhase.Canceled)
            {
                MainPlayer.Input.ActionButton = ButtonState.UP;
            }
        }
    }

    private void OnGameWin(object sender, EventArgs e)
    {
        // Only normal mode reacts to a win, showing the clear banner after half a second; endless
        // mode ignores it.
        if (GunBloodGameData.Instance.currentGameMode == GameMode.Normal)
        {
            Invoke("PushWinView", 0.5f);
        }
    }

    /// <summary>
    /// Stage发生改变时，更新mission显示
    /// </summary>
    private void OnStageMessage(object sender, EventArgs e)
    {
        stageId = GunBloodGameData.Instance.currentStageId;
        // The tip is reactivated first because an earlier stage may have hidden it; the grade
        // logic then repeats that of InitOnce.
        TipText.gameObject.SetActive(true);
        TipText.text = string.Empty;
        if (GameData.Instance.stageDataDictionary[stageId].Grade != "-1")
        {
            if (GameData.Instance.stageDataDictionary[stageId].Grade != "B1" && GameData.Instance.stageDataDictionary[stageId].Grade != "B2" && GameData.Instance.stageDataDictionary[stageId].Grade != "B3")
            {
                TipText.text = GameData.Instance.stageDataDictionary[stageId].Grade + " F";
            }
            else
            {
                TipText.text = GameData.Instance.stageDataDictionary[stageId].Grade;
            }
            TipText.transform.DOLocalMoveX(-600, 5).OnComplete(() =>
            {
                StartCoroutine(DisplayTip());
            });
        }
        else
        {
            TipText.gameObject.SetActive(false);
        }
    }

    private void OnPickMessage(object sender, EventArgs e)
    {
        // The sender carries the treasure id; the cast throws if anything other than a string is
        // sent.
        string id = (string)sender;
        StartCoroutine(GenerateTreasure(id));
    }

    private void OnReceiveMessage(object sender, EventArgs e)
    {
        Singleton<ContextManager>.Instance.Push(new LiftContext());
    }

    /// <summary>
    /// Takes a pooled icon, centres it on this view with the bag sprite for the id, waits half a
    /// second, hides its Text child, then tweens it to the bag position over 0.6 seconds and
    /// returns it to the pool.
    /// </summary>
    private IEnumerator GenerateTreasure(string id)
    {
        GameObject obj = ResourceManager.Instance.GetObjectFromPool("View/FightScene/Bagpackitem", true);
        obj.transform.SetParent(transform);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        obj.transform.GetComponent<Image>().sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["bagpack"][id];

        yield return new WaitForSeconds(0.5f);
        obj.transform.Find("Text").gameObject.SetActive(false);
        obj.transform.DOLocalMove(UI_bagpack_position, 0.6f).OnComplete(delegate
        {
            // Deactivated before it goes back to the pool, so the icon stays hidden until reused.
            obj.SetActive(false);
            ResourceManager.Instance.ReturnObjectToPool(obj);
        });
    }

    private void PushWinView()
    {
        StartCoroutine(DisplayClear());
    }

    private void PushFailView()
    {
        Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
    }

    private void PushStatsView()
    {
        Singleton<ContextManager>.Instance.Push(new StatsContext());
    }

    private void OnGameFail(object sender, EventArgs e)
    {
        // Normal mode returns to HomeScene after 1.5 seconds; any other mode pushes the stats view
        // after the same delay.
        if (GunBloodGameData.Instance.currentGameMode == GameMode.Normal)
        {
            Invoke("PushFailView", 1.5f);
            return;
        }
        Invoke("PushStatsView", 1.5f);
    }

    /// <summary>
    /// After a 2 second pause, slides the tip back to its resting X over 3 seconds and then hides
    /// it.
    /// </summary>
    IEnumerator DisplayTip()
    {
        yield return new WaitForSeconds(2);
        TipText.transform.DOLocalMoveX(TipTextPosX, 3).OnComplete(() =>
        {
            TipText.gameObject.SetActive(false);
        });
    }

    /// <summary>
    /// 显示桩子通关后的字卡
    /// </summary>
    IEnumerator DisplayClear()
    {
        clearObj.SetActive(true);
        skeletonAnimation.AnimationName = "animation";
        AudioManager.Instance.PlayTone("bomm");
        yield return new WaitForSeconds(1.5f);
        clearObj.SetActive(false);

        // Item "111" is granted at most once while profile "0" has mission progress "2001":
        // setting Quantity to 1 both records the grant and fails the check on later clears, and
        // the icon then flies to the bag.
        if (GameData.Instance.profileDictionary["0"].MainMissionProgress == "2001" && GameData.Instance.itemRecordDataDictionary["111"].Quantity != 1)
        {
            GameData.Instance.itemRecordDataDictionary["111"].Quantity = 1;
            StartCoroutine(GenerateTreasure("111"));
        }


    }
}

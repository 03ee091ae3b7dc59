/*
 * Drives the mode-selection screen. It looks up its UI children once, localizes the mode labels,
 * shows the stored high score and spawns a door Spine animation under each of the two mode
 * buttons. Clicking a mode records the game mode, starts that door's animation and runs a
 * coroutine. The coroutine switches the UI canvas to world space, zooms and pans the main camera
 * toward the chosen door while fading in a black mask, then either pushes a StageContext or loads
 * the fight scene. OnPause undoes the zoom, the mask and the doors, and OnResume creates fresh
 * doors and restores screen-space-camera rendering.
 */
using UnityEngine;
using ZendaRa;
using Spine.Unity;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections;

public class ChooseView : BaseView
{
    private Button buttonReturn;
    private Button buttonQuick;
    private Button buttonEndless;
    private Button buttonGoogle;
    private Text googleText;
    private Text qucikMode;
    private Text EndlessMode;
    private Text highScore;
    private Text high;
    private Text tip;
    private GameObject qucikModeObj;
    private GameObject EndlessModeObj;
    private Text endReward;
    private Text norReward;
    private RectTransform zoomTran;
    /// <summary>
    /// Door animation parented under the quick button; skeletonAnimation1 is the matching door
    /// under the endless button. OnPause destroys both and OnResume recreates them, so these fields
    /// always hold the pair made most recently.
    /// </summary>
    private SkeletonAnimation skeletonAnimation;
    private SkeletonAnimation skeletonAnimation1;
    /// <summary>
    /// Root UI canvas found by the UIRoot tag. Its render mode is set to WorldSpace for the door
    /// transition, so the camera zoom and pan also move across the UI, and set back to
    /// ScreenSpaceCamera on resume.
    /// </summary>
    private Canvas canvas;
    /// <summary>
    /// Full-screen mask that fades from transparent to opaque black during the door transition;
    /// OnPause hides it and resets it to fully transparent.
    /// </summary>
    private Image doorMaskImg;
    /// <summary>
    /// Particle effects of the selection screen. They are hidden partway through the transition and
    /// on pause, and shown again on resume when isChooseDifficulty is false.
    /// </summary>
    private GameObject particle1;
    private GameObject particle2;
    private GameObject particle3;

    /// <summary>
    /// Resolves every child reference by hierarchy path, so renaming any of these children makes
    /// its Find return null and the chained GetComponent call throw. It has to run before Register
    /// and before any handler, because every other method reads these fields.
    /// </summary>
    private void InitChooseViewOnce()
    {
        buttonReturn = transform.Find("return").GetComponent<Button>();
        buttonQuick = transform.Find("Background/QuickButton").GetComponent<Button>();
        buttonEndless = transform.Find("Background/EndlessButton").GetComponent<Button>();
        buttonGoogle = transform.Find("ButtonGoogle").GetComponent<Button>();
        googleText = transform.Find("ButtonGoogle/Text").GetComponent<Text>();

        qucikMode = transform.Find("Background/ButtonPanel/Text").GetComponent<Text>();
        EndlessMode = transform.Find("Background/ButtonPanel/Text1").GetComponent<Text>();
        highScore = transform.Find("Background/ButtonPanel/ButtonEndless/Text (1)").GetComponent<Text>();
        high = transform.Find("Background/ButtonPanel/ButtonEndless/Text (2)").GetComponent<Text>();
        tip = transform.Find("Background/ButtonPanel/ButtonEndless/Text (3)").GetComponent<Text>();
        endReward = transform.Find("Background/ButtonPanel/ButtonQuick/Textgold").GetComponent<Text>();
        norReward = transform.Find("Background/ButtonPanel/ButtonEndless/Textdiamond").GetComponent<Text>();
        qucikModeObj = transform.Find("Background/ButtonPanel/Image").gameObject;
        EndlessModeObj = transform.Find("Background/ButtonPanel/Image1").gameObject;
        zoomTran = transform.Find("Background").GetComponent<RectTransform>();
        canvas = GameObject.FindGameObjectWithTag("UIRoot").GetComponent<Canvas>();
        doorMaskImg = transform.Find("doormask").GetComponent<Image>();
        particle1 = transform.Find("penqi_changZ").gameObject;
        particle2 = transform.Find("penqi_duan").gameObject;
        particle3 = transform.Find("shanguangZ").gameObject;
        // English shows the image versions of the mode titles (qucikModeObj, EndlessModeObj);
        // every other language hides them and shows the localized Text labels instead.
        LanguageType currentLanguageType = LTLocalization.LanguageType;
        switch (currentLanguageType)
        {
            case LanguageType.English:
                qucikModeObj.SetActive(true);
                qucikMode.gameObject.SetActive(false);
                EndlessModeObj.SetActive(true);
                EndlessMode.gameObject.SetActive(false);
                break;
            default:
                qucikModeObj.SetActive(false);
                qucikMode.gameObject.SetActive(true);
                EndlessModeObj.SetActive(false);
                EndlessMode.gameObject.SetActive(true);
                break;
        }
        // The labels are filled in for every language, including English, where they stay hidden.
        qucikMode.text = LTLocalization.GetText("34");
        EndlessMode.text = LTLocalization.GetText("35");
        // When no score has been saved under HighScore yet, the label shows 0.
        if (PlayerPrefs.HasKey("HighScore"))
        {
            high.text = PlayerPrefs.GetInt("HighScore").ToString();
        }
        else
        {
            high.text = "0";
        }

        // The doors are created before the aspect check because the block below rescales and moves
        // them.
        GenerateDoorSkeletonAnimation();
        // Narrow-aspect layout: a DeviceAspect of 1.33 takes this branch, while 1.78 does not.
        // Buttons and labels get fixed local offsets, and both doors are stretched vertically by
        // 1.33. Door positions here are shifted in world units, while OnResume applies its own
        // offsets in local units.
        if (Utility.DeviceAspect < 1.45f)
        {
            buttonQuick.transform.localPosition = new Vector3(buttonQuick.transform.localPosition.x + 20, buttonQuick.transform.localPosition.y, buttonQuick.transform.localPosition.z);
            qucikMode.transform.localPosition = new Vector3(qucikMode.transform.localPosition.x + 6, qucikMode.transform.localPosition.y + 90, qucikMode.transform.localPosition.z);
            qucikModeObj.transform.localPosition = new Vector3(qucikModeObj.transform.localPosition.x + 6, qucikModeObj.transform.localPosition.y + 90, qucikModeObj.transform.localPosition.z);
            buttonEndless.transform.localPosition = new Vector3(buttonEndless.transform.localPosition.x - 10, buttonEndless.transform.localPosition.y, buttonEndless.transform.localPosition.z);
            EndlessMode.transform.localPosition = new Vector3(EndlessMode.transform.localPosition.x, EndlessMode.transform.localPosition.y + 90, EndlessMode.transform.localPosition.z);
            EndlessModeObj.transform.localPosition = new Vector3(EndlessModeObj.transform.localPosition.x, EndlessModeObj.transform.localPosition.y + 90, EndlessModeObj.transform.localPosition.z);
            highScore.transform.localPosition = new Vector3(highScore.transform.localPosition.x - 20, highScore.transform.localPosition.y - 90, highScore.transform.localPosition.z);
            high.transform.localPosition = new Vector3(high.transform.localPosition.x - 20, high.transform.localPosition.y - 90, high.transform.localPosition.z);
            tip.transform.localPosition = new Vector3(tip.transform.localPosition.x - 20, tip.transform.localPosition.y - 70, tip.transform.localPosition.z);
            endReward.transform.localPosition = new Vector3(endReward.transform.localPosition.x - 20, endReward.transform.localPosition.y - 70, endReward.transform.localPosition.z);
            norReward.transform.localPosition = new Vector3(norReward.transform.localPosition.x - 20, norReward.transform.localPosition.y - 70, norReward.transform.localPosition.z);
            skeletonAnimation.transform.localScale = new Vector3(skeletonAnimation.transform.localScale.x, skeletonAnimation.transform.localScale.y * 1.33f, skeletonAnimation.transform.localScale.z);
            skeletonAnimation1.transform.localScale = new Vector3(skeletonAnimation1.transform.localScale.x, skeletonAnimation1.transform.localScale.y * 1.33f, skeletonAnimation1.transform.localScale.z);
            skeletonAnimation.transform.position = new Vector3(skeletonAnimation.transform.position.x - 0.19f, skeletonAnimation.transform.position.y - 0.15f, skeletonAnimation.transform.position.z);
            skeletonAnimation1.transform.position = new Vector3(skeletonAnimation1.transform.position.x + 0.12f, skeletonAnimation1.transform.position.y - 0.15f, skeletonAnimation1.transform.position.z);
        }
    }

    /// <summary>
    /// Loads the door prefab from Resources and instantiates one copy under each mode button, at
    /// local origin and scale 100. Sorting order 1 draws the door meshes above sorting-order-0
    /// renderers on the same layer. Each call creates new objects and overwrites both fields;
    /// OnPause destroys the previous pair before OnResume calls this again.
    /// </summary>
    private void GenerateDoorSkeletonAnimation()
    {
        GameObject skeletonPerfabObj = Resources.Load("View/HomeScene/skeleton") as GameObject;
        skeletonAnimation = GameObject.Instantiate(skeletonPerfabObj, buttonQuick.transform).GetComponent<SkeletonAnimation>();
        skeletonAnimation1 = GameObject.Instantiate(skeletonPerfabObj, buttonEndless.transform).GetComponent<SkeletonAnimation>();
        skeletonAnimation.transform.localScale = Vector3.one * 100;
        skeletonAnimation.transform.localPosition = Vector3.zero;
        skeletonAnimation1.transform.localScale = Vector3.one * 100;
        skeletonAnimation1.transform.localPosition = Vector3.zero;
        skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder = 1;
        skeletonAnimation1.GetComponent<MeshRenderer>().sortingOrder = 1;
    }

    /// <summary>
    /// Hooks up the four button handlers. It is called only from InitOnce, so each listener is
    /// added once.
    /// </summary>
    private void Register()
    {
        buttonReturn.onClick.AddListener(OnClickButtonReturn);
        buttonQuick.onClick.AddListener(OnClickButtonQuick);
        buttonEndless.onClick.AddListener(OnClickButtonEndless);
        buttonGoogle.onClick.AddListener(OnClickButtonGoogle);
    }

    /// <summary>
    /// The order matters: Register needs the buttons that InitChooseViewOnce looks up.
    /// </summary>
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        InitChooseViewOnce();
        Register();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
        // When the home scene was entered in HomeView_Map mode, the stage screen is pushed
        // straight away on top of this view.
        if (HomeSceneManager.enterHomeSceneMode == EnterHomeSceneMode.HomeView_Map)
        {
            ContextManager.Instance.Push(new StageContext());
        }
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // Exiting destroys the whole view object, so this instance is not reused after exit.
        Destroy(gameObject);
    }

    /// <summary>
    /// Undoes the transition state left by CameraPropulsion. It hides the particles, destroys both
    /// doors, returns the camera to orthographic size 5 at the world origin, and hides and clears
    /// the black mask.
    /// </summary>
    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        particle1.SetActive(false);
        particle2.SetActive(false);
        particle3.SetActive(false);
        Destroy(skeletonAnimation.gameObject);
        Destroy(skeletonAnimation1.gameObject);
        // A 0.01 s tween brings the zoom back from 2.3 to 5 almost at once. Setting the position
        // to zero removes the ±3.6 pan.
        Camera.main.DOOrthoSize(5f, 0.01f);
        Camera.main.transform.position = Vector3.zero;

        doorMaskImg.gameObject.SetActive(false);
        doorMaskImg.color = new Color(0, 0, 0, 0);
    }

    /// <summary>
    /// Rebuilds what OnPause removed. It puts the canvas back to ScreenSpaceCamera
    /// (CameraPropulsion left it in WorldSpace), creates new doors and resets this view to unit
    /// scale at the origin.
    /// </summary>
    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        canvas.renderMode = RenderMode.ScreenSpaceCamera;
        GenerateDoorSkeletonAnimation();
        transform.localScale = Vector3.one;
        transform.localPosition = Vector3.zero;

        // Same narrow-aspect vertical stretch as in InitChooseViewOnce. Because the new doors
        // start at local origin, the offsets here are in the buttons' local units: -18/-14 for the
        // quick door and +8/-14 for the endless door.
        if (Utility.DeviceAspect < 1.45f)
        {
            skeletonAnimation.transform.localScale = new Vector3(skeletonAnimation.transform.localScale.x, skeletonAnimation.transform.localScale.y * 1.33f, skeletonAnimation.transform.localScale.z);
            skeletonAnimation1.transform.localScale = new Vector3(skeletonAnimation1.transform.localScale.x, skeletonAnimation1.transform.localScale.y * 1.33f, skeletonAnimation1.transform.localScale.z);
            skeletonAnimation.transform.localPosition = new Vector3(skeletonAnimation.transform.localPosition.x - 18, skeletonAnimation.transform.localPosition.y - 14, skeletonAnimation.transform.localPosition.z);
            skeletonAnimation1.transform.localPosition = new Vector3(skeletonAnimation1.transform.localPosition.x + 8, skeletonAnimation1.transform.localPosition.y - 14, skeletonAnimation1.transform.localPosition.z);
        }
        // isRefresh is a one-shot flag: when it is set, the stage screen is pushed again and the
        // flag is cleared, so the next resume does not repeat the push.
        if (HomeSceneManager.Instance.isRefresh)
        {
            ContextManager.Instance.Push(new StageContext());
            HomeSceneManager.Instance.isRefresh = false;
        }
        // The particles come back only when isChooseDifficulty is false.
        if (!HomeSceneManager.isChooseDifficulty)
        {
            particle1.SetActive(true);
            particle2.SetActive(true);
            particle3.SetActive(true);
            HomeSceneManager.isChooseDifficulty = false;
        }
        gameObject.SetActive(true);
    }

    private void OnClickButtonReturn()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        // Goes back by popping this view's context off the ContextManager stack.
        ContextManager.Instance.Pop();
    }

    /// <summary>
    /// Quick mode: stores MainMission as the game mode, plays the quick door's animation and runs
    /// the transition toward door 1.
    /// </summary>
    private void OnClickButtonQuick()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        GunBloodGameData.Instance.currentGameMode = GameMode.MainMission;
        skeletonAnimation.AnimationName = "animation";
        StartCoroutine(CameraPropulsion(1));
    }

    /// <summary>
    /// Endless mode: stores Endless as the game mode, plays the endless door's animation and runs
    /// the transition with num 2.
    /// </summary>
    private void OnClickButtonEndless()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        GunBloodGameData.Instance.currentGameMode = GameMode.Endless;
        skeletonAnimation1.AnimationName = "animation";
        StartCoroutine(CameraPropulsion(2));
   }

    /// <summary>
    /// Transition toward the chosen door. num 1 pans the camera to x -3.6, and any other value pans
    /// to +3.6. The zoom to size 2.3 and the mask fade to opaque black run in parallel over 1.167
    /// s. Meanwhile the coroutine waits 0.667 s before hiding the particles, then another 0.567 s
    /// before leaving the screen.
    /// </summary>
    private IEnumerator CameraPropulsion(int num)
    {
        canvas.renderMode = RenderMode.WorldSpace;
        Camera.main.DOOrthoSize(2.3f, 1.167f);
        doorMaskImg.gameObject.SetActive(true);
        doorMaskImg.DOColor(new Color(0, 0, 0, 1), 1.167f);
        switch (num)
        {
            case 1:
                Camera.main.transform.DOLocalMoveX(-3.6f, 1.167f);
                yield return new WaitForSeconds(0.667f);
                particle1.SetActive(false);
                particle2.SetActive(false);
                particle3.SetActive(false);
                // The total wait is 0.667 + 0.567 = 1.234 s, just past the 1.167 s zoom, pan and
                // fade tweens, so they have finished before the next screen appears.
                yield return new WaitForSeconds(0.567f);
                // Quick mode stops the door animation and lowers both doors to sorting order 0,
                // but keeps them alive; OnPause is what destroys them.
                skeletonAnimation.AnimationName = string.Empty;
                skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder = 0;
                skeletonAnimation1.GetComponent<MeshRenderer>().sortingOrder = 0;
                ContextManager.Instance.Push(new StageContext());
                break;
            default:
                Camera.main.transform.DOLocalMoveX(3.6f, 1.167f);
                yield return new WaitForSeconds(0.667f);
                particle1.SetActive(false);
                particle2.SetActive(false);
                particle3.SetActive(false);
                yield return new WaitForSeconds(0.567f);
                // Endless mode destroys both doors itself and loads FightScene through
                // SMSceneManager instead of pushing a context.
                skeletonAnimation1.AnimationName = string.Empty;
                Destroy(skeletonAnimation.gameObject);
                Destroy(skeletonAnimation1.gameObject);
                SMSceneManager.Instance.LoadScreen("FightScene");
                break;
        }
    }

    /// <summary>
    /// Plays the click sound and asks PluginManager to show the leaderboard.
    /// </summary>
    private void OnClickButtonGoogle()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        PluginManager.Instance.ShowLeaderBoard();
    }

}

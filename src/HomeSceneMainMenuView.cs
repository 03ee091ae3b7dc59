/*
 * The home hub (prefab View/HomeScene/HomeSceneMainMenuView). It holds the gold and ad-point
 * counters, the buttons that open the other home screens, and the five gear pages, of which one
 * is shown at a time. A page gets Init before it is shown and GetIndexBy*Id once its OnEnable has
 * found its scroll list. Coming back from a fight, the page that enterHomeSceneMode names is
 * opened once the scene has loaded. The counters and the sign-in button (hidden once the 7-day
 * gift has ended) refresh on the equip, compose and daily-gift notifications.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class HomeSceneMainMenuView : BaseView
{
    /// <summary>
    /// OnEnable and OnDisable walk this same array, so each listener added is removed again. All
    /// seven notifications lead to Refresh.
    /// </summary>
    private static readonly string[] refreshEvents = { "EQUIP_GUN", "EQUIP_GUN1", "EQUIP_HELMET", "EQUIP_CLOTH", "EQUIP_SHOE", "ComposeFinished", "DAILYGIFT_END" };

    private CoinDisplay coinDisplay;
    private AdsDisplay adsDisplay;
    private Button signButton;
    /// <summary>
    /// This is the single gear page on show. It is null until the first OpenPage call, and it is
    /// the page hidden before the next one opens.
    /// </summary>
    private GameObject currentPage;

    /// <summary>
    /// Looks children up by fixed path. A missing child makes Find return null and the GetComponent
    /// call throw, so the prefab must keep these names.
    /// </summary>
    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        coinDisplay = transform.Find("CoinDisplay").GetComponent<CoinDisplay>();
        adsDisplay = transform.Find("AdsDisplay").GetComponent<AdsDisplay>();
        signButton = transform.Find("Button_sign").GetComponent<Button>();

        // Each click pushes a new context object, so every press opens a fresh screen.
        AddButton("Button_start", () => Singleton<ContextManager>.Instance.Push(new ChooseContext()));
        AddButton("Button_sign", () => Singleton<ContextManager>.Instance.Push(new SignContext()));
        AddButton("Button_setting", () => Singleton<ContextManager>.Instance.Push(new SettingContext()));
        AddButton("Button_package", () => Singleton<ContextManager>.Instance.Push(new PackageContext()));
        AddButton("Button_guide", () => Singleton<ContextManager>.Instance.Push(new GuideContext()));
        AddButton("Button_ads", () => Singleton<ContextManager>.Instance.Push(new AdsRewardContext()));
        AddButton("Button_quit", () => Singleton<ContextManager>.Instance.Push(new QuitGameContext()));
        // These five buttons switch the gear page in place instead of pushing a context.
        AddButton("Button_gun", () => OpenPage("gun"));
        AddButton("Button_gun1", () => OpenPage("gun1"));
        AddButton("Button_helmet", () => OpenPage("helmet"));
        AddButton("Button_cloth", () => OpenPage("cloth"));
        AddButton("Button_shoe", () => OpenPage("shoe"));
    }

    /// <summary>
    /// Every button plays the UI_Click tone before its own action runs.
    /// </summary>
    private void AddButton(string path, Action onClick)
    {
        transform.Find(path).GetComponent<Button>().onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            onClick();
        });
    }

    /// <summary>
    /// When the page already on show is opened again, it is first hidden, so SetActive(true) runs
    /// its OnEnable once more. A name with no case below still becomes currentPage after the
    /// previous page is hidden, but nothing is shown.
    /// </summary>
    private void OpenPage(string page)
    {
        if (currentPage != null)
        {
            currentPage.SetActive(false);
        }
        currentPage = transform.Find(page).gameObject;
        switch (page)
        {
            case "gun":
                currentPage.GetComponent<ChoseGunUIManager>().Init();
                currentPage.SetActive(true);
                currentPage.GetComponent<ChoseGunUIManager>().GetIndexByGunId();
                break;
            case "gun1":
                currentPage.GetComponent<ChoseGun1UIManager>().Init();
                currentPage.SetActive(true);
                currentPage.GetComponent<ChoseGun1UIManager>().GetIndexByGunId();
                break;
            case "helmet":
                currentPage.GetComponent<ChoseHelmetUIManager>().Init();
                currentPage.SetActive(true);
                currentPage.GetComponent<ChoseHelmetUIManager>().GetIndexByHelmetId();
                break;
            case "cloth":
                currentPage.GetComponent<ChoseClothUIManager>().Init();
                currentPage.SetActive(true);
                currentPage.GetComponent<ChoseClothUIManager>().GetIndexByClothId();
                break;
            case "shoe":
                currentPage.GetComponent<ChoseShoeUIManager>().Init();
                currentPage.SetActive(true);
                currentPage.GetComponent<ChoseShoeUIManager>().GetIndexByShoeId();
                break;
        }
    }

    /// <summary>
    /// The view listens only while it is enabled. A disabled view neither opens pages nor
    /// refreshes.
    /// </summary>
    private void OnEnable()
    {
        Singleton<EventCenter>.Instance.AddListener("RESOURCES_LOAD_OVER", OnResourcesLoadOver);
        for (int i = 0; i < refreshEvents.Length; i++)
        {
            Singleton<EventCenter>.Instance.AddListener(refreshEvents[i], OnRefresh);
        }
    }

    private void OnDisable()
    {
        Singleton<EventCenter>.Instance.RemoveListener("RESOURCES_LOAD_OVER", OnResourcesLoadOver);
        for (int i = 0; i < refreshEvents.Length; i++)
        {
            Singleton<EventCenter>.Instance.RemoveListener(refreshEvents[i], OnRefresh);
        }
    }

    /// <summary>
    /// The character mode opens the cloth page. The map and choose-mode values both push the mode
    /// chooser, and none or any other value opens nothing. No mode leads to the gun1 page.
    /// </summary>
    private void OnResourcesLoadOver(object sender, EventArgs args)
    {
        switch (HomeSceneManager.enterHomeSceneMode)
        {
            case EnterHomeSceneMode.HomeView_character:
                OpenPage("cloth");
                break;
            case EnterHomeSceneMode.HomeView_gun:
                OpenPage("gun");
                break;
            case EnterHomeSceneMode.HomeView_helmet:
                OpenPage("helmet");
                break;
            case EnterHomeSceneMode.HomeView_Shoe:
                OpenPage("shoe");
                break;
            case EnterHomeSceneMode.HomeView_Map:
            case EnterHomeSceneMode.ChooseModeView:
                Singleton<ContextManager>.Instance.Push(new ChooseContext());
                break;
        }
        // Resetting to none makes the next resource-load notification open nothing unless a fight
        // sets a mode again.
        HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.none;
    }

    private void OnRefresh(object sender, EventArgs args)
    {
        Refresh();
    }

    private void Refresh()
    {
        coinDisplay.Refresh(0);
        adsDisplay.Refresh();
        // PlayerPrefs.GetInt returns 0 for a missing key, so the sign-in button shows until
        // "dailygiftend" is stored as 1.
        signButton.gameObject.SetActive(PlayerPrefs.GetInt("dailygiftend") != 1);
    }

    /// <summary>
    /// Refreshing here and in OnResume keeps the counters current when the view first appears and
    /// when it becomes active again.
    /// </summary>
    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        Refresh();
    }

    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        Refresh();
    }
}

/*
 * Drives the common tip dialog through the context stack's lifecycle. InitOnce finds the child
 * widgets and wires the buttons once. OnEnter shows either the confirm button or the watch-ads
 * button and fills in the localized text, and pause or exit hides the dialog. Every setting comes
 * from CommonTipContext.Instance, so the dialog reflects whichever context was constructed last.
 * Confirm may push a follow-up screen, and when that screen is popped, OnResume closes this dialog
 * as well.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class CommonTipView : BaseView
{
    private Text describeText;
    private Text cancelText;
    private Text confirmText;
    private Button cancelBtn;
    private Button confirmBtn;
    private ButtonWatchAds watchAdsBtn;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        // These paths must match the prefab hierarchy; if a child is missing, Find returns null
        // and the GetComponent call on it throws.
        describeText = transform.Find("bg/bg/decribe").GetComponent<Text>();
        cancelBtn = transform.Find("bg/Button_cancel").GetComponent<Button>();
        confirmBtn = transform.Find("bg/Button_confirm").GetComponent<Button>();
        cancelText = transform.Find("bg/Button_cancel/Text (1)").GetComponent<Text>();
        confirmText = transform.Find("bg/Button_confirm/Text (1)").GetComponent<Text>();
        watchAdsBtn = transform.Find("bg/Button_ads").GetComponent<ButtonWatchAds>();
        // Called only from InitOnce, so each button gets a single listener; the ads button's Init
        // clears its own listeners anyway.
        AddListener();
        cancelText.text = LTLocalization.GetText("1019");
        confirmText.text = LTLocalization.GetText("1018");
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);

        if (CommonTipContext.Instance.isWatchAds)
        {
            confirmBtn.gameObject.SetActive(false);
            watchAdsBtn.gameObject.SetActive(true);
        }
        else
        {
            confirmBtn.gameObject.SetActive(true);
            watchAdsBtn.gameObject.SetActive(false);
        }

        // Any language other than these two keeps whatever font the description already has.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                describeText.font = Resources.Load<Font>("fonts/汉仪粗圆简");
                break;
            case LanguageType.EN:
                describeText.font = Resources.Load<Font>("fonts/Berlin Sans FB Demi");
                break;
        }

        describeText.text = LTLocalization.GetText(CommonTipContext.Instance.textKey);
    }

    public override void OnPause(BaseContext context)
    {
        base.OnPause(context);
        gameObject.SetActive(false);
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        gameObject.SetActive(false);
    }


    public override void OnResume(BaseContext context)
    {
        base.OnResume(context);
        gameObject.SetActive(true);
        // This runs when a screen pushed from this dialog is popped, so coming back closes the
        // dialog instead of showing it again.
        Singleton<ContextManager>.Instance.Pop();
    }

    private void GetElements()
    {
    }

    private void AddListener()
    {
        confirmBtn.onClick.AddListener(OnClickConfirm);
        cancelBtn.onClick.AddListener(OnClickClose);
        watchAdsBtn.Init("1018", WatchAdsReturn);
    }

    /// <summary>
    /// Reward callback for the ads button: a completed ad closes the dialog.
    /// </summary>
    void WatchAdsReturn()
    {
        Singleton<ContextManager>.Instance.Pop();
    }

    private void OnClickConfirm()
    {
        AudioManager.Instance.PlayTone("UI_Click");

        // Both flags can be set, and then both screens are pushed with the buy screen on top; with
        // neither flag set, confirm just closes the dialog.
        if (CommonTipContext.Instance.isEndlessAccounts)
        {
            Singleton<ContextManager>.Instance.Push(new StatsContext());
        }

        if (CommonTipContext.Instance.isBuyDiamond)
        {
            Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
        }

        if (!CommonTipContext.Instance.isEndlessAccounts && !CommonTipContext.Instance.isBuyDiamond)
        {
            Singleton<ContextManager>.Instance.Pop();
        }
    }

    private void OnClickClose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        Singleton<ContextManager>.Instance.Pop();
    }
}

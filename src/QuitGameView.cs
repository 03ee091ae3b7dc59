/*
 * Builds a quit-confirmation panel that follows the ZendaRa view lifecycle. InitOnce finds the two
 * buttons and three labels under "bg", fills the labels with localized text and wires the clicks.
 * Confirm plays a click tone and kills the current process; cancel plays the tone and pops the top
 * context from the ContextManager. OnEnter and OnExit only show and hide the GameObject, so the
 * panel is kept and reused between visits.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuitGameView : ZendaRa.BaseView
{
    /// <summary>
    /// Set in OnEnable and cleared in OnDisable, so it points at whichever panel is currently
    /// enabled and is null while none is.
    /// </summary>
    public static QuitGameView Instance;
    Button quitYes;
    Button quitNo;
    Text describe;
    Text quitYesText, quitNoText;

    private void OnEnable()
    {
        Instance = this;
    }

    private void OnDisable()
    {
        Instance = null;
    }
    public override void InitOnce(ZendaRa.BaseContext context)
    {
        base.InitOnce(context);
        quitYes = transform.Find("bg/confirm").GetComponent<Button>();
        quitNo = transform.Find("bg/cancel").GetComponent<Button>();
        describe = transform.Find("bg/Text").GetComponent<Text>();
        quitYesText = transform.Find("bg/confirm/Text").GetComponent<Text>();
        quitNoText = transform.Find("bg/cancel/Text").GetComponent<Text>();

        describe.text = ZendaRa.LTLocalization.GetText("17");
        quitYesText.text = ZendaRa.LTLocalization.GetText("1018");
        quitNoText.text = ZendaRa.LTLocalization.GetText("1019");
        quitYes.onClick.AddListener(() =>
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        });
        quitNo.onClick.AddListener(() =>
        {
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Pop();
        });
    }

    public override void OnEnter(ZendaRa.BaseContext context)
    {
        base.OnEnter(context);
        this.gameObject.SetActive(true);
    }

    public override void OnExit(ZendaRa.BaseContext context)
    {
        base.OnExit(context);
        this.gameObject.SetActive(false);
    }

    public override void OnPause(ZendaRa.BaseContext context)
    {
        base.OnPause(context);
    }

    public override void OnResume(ZendaRa.BaseContext context)
    {
        base.OnResume(context);
    }
}

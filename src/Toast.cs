/*
 * ToastContext carries a toast's text and style and publishes the newest one through the static
 * Instance. The Toast view reads that Instance on entry rather than the context it is handed.
 * OnEnter copies the text and style, hides tip and starts the animation for the style, and every
 * style except NONE reveals tip once its animation ends. Only the jump animation pops its own
 * context, after a two-second hold, and the view destroys its object when it exits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class ToastContext : BaseContext
{
    public static ToastContext Instance;
    public string content;
    public ToastStyle toastStyle;

    public ToastContext(string content, ToastStyle toastStyle) : base(new UIType("View/Common/Toast"))
    {
        Instance = this;
        this.content = content;
        this.toastStyle = toastStyle;
    }
}

public class Toast : BaseView
{
    public Text content;
    public ToastStyle toastStyle;
    public Text tip;

    public void Show(string content, ToastStyle toastStyle)
    {
        this.content.text = content;
        this.toastStyle = toastStyle;

        // Replaces the current top context with a new toast, so repeated calls don't stack toasts.
        Singleton<ContextManager>.Instance.Pop();
        Singleton<ContextManager>.Instance.Push(new ToastContext(content, toastStyle));
    }

    /// <summary>
    /// Changes only the label; the style and the context stack are left untouched.
    /// </summary>
    public void Show(string content)
    {
        this.content.text = content;
    }

    private void NormalToast()
    {
        tip.gameObject.SetActive(true);
    }

    private void JumpToast()
    {
        StartCoroutine("JumpToastAnim");
    }

    private void FadeToast()
    {
        StartCoroutine("FadeToastAnim");
    }

    private void DigitalToast()
    {
        StartCoroutine("DigitalToastAnim");
    }

    private void ScrollToast()
    {
        StartCoroutine("ScrollToastAnim");
    }

    private IEnumerator ScrollToastAnim()
    {
        float lerpScaleX = 0f;
        var bg = transform.Find("BG");
        // Each frame halves the remaining x scale, giving 0.5, 0.75, 0.875 and so on, and finishes
        // after seven frames.
        while (Mathf.Abs(lerpScaleX - 1f) > 0.01f)
        {
            lerpScaleX = Mathf.Lerp(lerpScaleX, 1f, 0.5f);
            bg.localScale = new Vector3(lerpScaleX, 1f, 1f);
            yield return null;
        }

        tip.gameObject.SetActive(true);
    }

    private IEnumerator DigitalToastAnim()
    {
        float lerpScaleY = 0f;
        var bg = transform.Find("BG");
        while (Mathf.Abs(lerpScaleY - 1f) > 0.01f)
        {
            lerpScaleY = Mathf.Lerp(lerpScaleY, 1f, 0.5f);
            bg.localScale = new Vector3(1f, lerpScaleY, 1f);
            yield return null;
        }

        tip.gameObject.SetActive(true);
    }

    private IEnumerator FadeToastAnim()
    {
        float lerpAlpha = 0f;
        var bg = transform.Find("BG").GetComponent<Image>();
        // The target is the background's own alpha, read before the loop; with 0.8 the steps are
        // 0.24, 0.408 and so on. If the target is 0.01 or less, the loop is skipped.
        var finalAlpha = bg.color.a;
        while (Mathf.Abs(lerpAlpha - finalAlpha) > 0.01f)
        {
            lerpAlpha = Mathf.Lerp(lerpAlpha, finalAlpha, 0.3f);
            bg.color = new Color(bg.color.r, bg.color.g, bg.color.b, lerpAlpha);
            yield return null;
        }

        tip.gameObject.SetActive(true);
    }

    private IEnumerator JumpToastAnim()
    {
        float lerpScale = 0.5f;
        while (Mathf.Abs(lerpScale - 1.1f) > 0.01f)
        {
            lerpScale = Mathf.Lerp(lerpScale, 1.1f, 0.5f);
            transform.localScale = Vector3.one * lerpScale;
            yield return null;
        }

        while (Mathf.Abs(lerpScale - 1.0f) > 0.01f)
        {
            lerpScale = Mathf.Lerp(lerpScale, 1.0f, 0.7f);
            transform.localScale = Vector3.one * lerpScale;
            yield return null;
        }

        lerpScale = 1.0f;
        transform.localScale = Vector3.one * lerpScale;

        yield return new WaitForSeconds(2f);
        // The only animation that closes its toast itself; the other styles stay until something
        // else pops them.
        Singleton<ContextManager>.Instance.Pop();
    }

    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        gameObject.SetActive(true);
        Init();

        // Init has just overwritten toastStyle from ToastContext.Instance, so the context, not a
        // style set earlier on this view, decides the animation.
        switch (toastStyle)
        {
            case ToastStyle.NONE:
                NormalToast();
                break;
            case ToastStyle.JUMP:
                JumpToast();
                break;
            case ToastStyle.FADE:
                FadeToast();
                break;
            case ToastStyle.DIGITAL:
                DigitalToast();
                break;
            case ToastStyle.SCROLL:
                ScrollToast();
                break;
        }
    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        // Exiting destroys the toast object rather than just hiding it.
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


    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
    }

    private void Init()
    {
        content.text = ToastContext.Instance.content;
        toastStyle = ToastContext.Instance.toastStyle;
        // Hidden at each entry so that the animations can reveal it when they finish.
        if (tip != null)
        {
            tip.gameObject.SetActive(false);
        }
    }
}

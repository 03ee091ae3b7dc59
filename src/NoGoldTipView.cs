/*
 * Shows a tip dialog with localized description and button labels. Confirm pushes a BuyCoinContext
 * on top of it, and cancel pops the tip. The view is destroyed on exit, and it also pops itself
 * whenever it resumes.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class NoGoldTipView : BaseView
{
    private Button confirmBtn;
    private Button cancelBtn;
    private Text describe;
    private Text confirmText;
    private Text cancelText;

    public NoGoldTipView()
    {

    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        confirmBtn = transform.Find("bg/confirm").GetComponent<Button>();
        cancelBtn = transform.Find("bg/cancel").GetComponent<Button>();
        describe = transform.Find("bg/Text").GetComponent<Text>();
        confirmText = transform.Find("bg/confirm/Text").GetComponent<Text>();
        cancelText = transform.Find("bg/cancel/Text").GetComponent<Text>();
        // Texts come from LTLocalization keys 17, 1018 and 1019 and are set once, here.
        describe.text = LTLocalization.GetText("17");
        confirmText.text = LTLocalization.GetText("1018");
        cancelText.text = LTLocalization.GetText("1019");

        confirmBtn.onClick.AddListener(() =>
         {
             AudioManager.Instance.PlayTone("UI_Click");
             // The tip is not popped first, so it stays beneath the coin purchase context.
             Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
         });

        cancelBtn.onClick.AddListener(() =>
          {
              AudioManager.Instance.PlayTone("UI_Click");
              Singleton<ContextManager>.Instance.Pop();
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
        // Any resume, for instance after the context pushed by confirm is popped, immediately pops
        // the tip, so it does not reappear.
        Singleton<ContextManager>.Instance.Pop();
    }
}

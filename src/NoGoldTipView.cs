using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class NoGoldTipView : BaseView
{
    private Button quitYes;
    private Button quitNo;
    private Text describe;
    private Text quitYesText;
    private Text quitNoText;

    public NoGoldTipView()
    {

    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        quitYes = transform.Find("bg/confirm").GetComponent<Button>();
        quitNo = transform.Find("bg/cancel").GetComponent<Button>();
        describe = transform.Find("bg/Text").GetComponent<Text>();
        quitYesText = transform.Find("bg/confirm/Text").GetComponent<Text>();
        quitNoText = transform.Find("bg/cancel/Text").GetComponent<Text>();
        describe.text = LTLocalization.GetText("17");
        quitYesText.text = LTLocalization.GetText("1018");
        quitNoText.text = LTLocalization.GetText("1019");

        quitYes.onClick.AddListener(() =>
         {
             AudioManager.Instance.PlayTone("UI_Click");
             Singleton<ContextManager>.Instance.Push(new BuyCoinContext());
         });

        quitNo.onClick.AddListener(() =>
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
        Singleton<ContextManager>.Instance.Pop();
    }
}

/*
 * Results popup shown after a run. InitOnce looks up its parts, wires the confirm button and fills
 * in the gold and score. GetElements must run before Refresh, which writes into the labels it
 * found. Both entering and leaving resume TimeManager, and confirming loads HomeScene. Refresh
 * also keeps a best score in PlayerPrefs and submits any new best through PluginManager.
 */
using UnityEngine;
using DG.Tweening;
using ZendaRa;
using UnityEngine.UI;


public class StatsView : BaseView
{

    private Text txt_title;

    private Text txt_scoreTitle;

    private Text txt_score;

    private GameObject Img_title;

    private Text txt_thisReward;

    private Text txt_coinReward;

    private Text txt_makesure;

    private Button btn_makeSure;

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);
        GetElements();
        AddListener();
        Refresh();


    }
    



    public override void OnEnter(BaseContext context)
    {
        base.OnEnter(context);
        TimeManager.Instance.UnPause(true);
        gameObject.SetActive(true);

    }

    public override void OnExit(BaseContext context)
    {
        base.OnExit(context);
        TimeManager.Instance.UnPause(true);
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

    private void GetElements()
    {
        Img_title = transform.Find("bg/img_title/Image").gameObject;
        txt_title = transform.Find("bg/img_title/txt_title").GetComponent<Text>();
        txt_score = transform.Find("bg/txt_scoretitle/txt_score").GetComponent<Text>();
        txt_coinReward = transform.Find("bg/img_reward/img_coin/Text").GetComponent<Text>();
        txt_makesure = transform.Find("bg/btn_makesure/Text").GetComponent<Text>();
        btn_makeSure = transform.Find("bg/btn_makesure").GetComponent<Button>();
        // The confirm label is set through a separate lookup of the button's "Text" child, using
        // localized key "1018".
        btn_makeSure.gameObject.transform.Find("Text").GetComponent<Text>().text = "1018".GetText();
        // Chinese uses the text title, and other languages use the image.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                Img_title.SetActive(false);
                txt_title.gameObject.SetActive(true);
                break;
            default:
                Img_title.SetActive(true);
                txt_title.gameObject.SetActive(false);
                break;

        }
        txt_title.text = "63".GetText();
        // The tone plays here, so it sounds once per InitOnce rather than on each enter.
        AudioManager.Instance.PlayTone("shengli");
    }

    private void AddListener()
    {
        btn_makeSure.onClick.AddListener(OnClickMakeSure);
    }

    private void OnClickMakeSure()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        TimeManager.Instance.UnPause(true);
        Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
    }

    private void Refresh()
    {
        txt_coinReward.text = DropPackManager.Instance.GetTotalGold().ToString();
        // The key is seeded with 0 on first launch, so a stored value exists for the comparison
        // below.
        if (PlayerPrefs.HasKey("HighScore") == false)
        {
            PlayerPrefs.SetInt("HighScore", 0);
        }
        int HighScore = 0;
        // Only a strictly higher run total counts as a new best. With 120 stored, a total of 150
        // writes and submits 150, while a total of 120 keeps 120 and submits nothing.
        if (GunBloodGameData.Instance.EndlessTotalFuck > PlayerPrefs.GetInt("HighScore"))
        {

            HighScore = GunBloodGameData.Instance.EndlessTotalFuck;
            PlayerPrefs.SetInt("HighScore", HighScore);
            ZendaRa.PluginManager.Instance.SubmitScore(HighScore);
        }
        else
        {
            HighScore = PlayerPrefs.GetInt("HighScore");
        }
        // The label shows this run's total, not the stored best.
        txt_score.text = GunBloodGameData.Instance.EndlessTotalFuck.ToString();
    }
}

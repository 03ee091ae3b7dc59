/*
 * Shop popup that lists six recharge offers. InitOnce reads the first six entries of GameData's
 * rechargeDataList and writes each diamond count into a box label as "x" plus the number. It also
 * sets up the matching ButtonIap with the product found under that entry's rechargeId. Then it
 * picks the image or text title by language and wires the close button to pop the context. OnExit
 * destroys the view object.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ZendaRa;


public class BuyCoinContext : BaseContext
{

    public BuyCoinContext() : base(new ZendaRa.UIType("View/HomeScene/Shop"))
    {

    }



}
public class BuyCoinView : BaseView
{
    ButtonIap buttonIap;
    ButtonIap buttonIap1;
    ButtonIap buttonIap2;
    ButtonIap buttonIap3;
    ButtonIap buttonIap4;
    ButtonIap buttonIap5;

    Button close;

    Text goldCount1;
    Text goldCount2;
    Text goldCount3;
    Text goldCount4;
    Text goldCount5;
    Text goldCount6;

    Text title;

    private GameObject titleImg;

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

    }

    public override void InitOnce(BaseContext context)
    {
        base.InitOnce(context);

        List<RechargeData> rechargeDataList = GameData.Instance.rechargeDataList;

        // Boxes are not filled in name order. Entries 0 to 2 go to "box1", "box1 (1)" and "box1
        // (2)", while entries 3, 4 and 5 go to "box1 (5)", "box1 (4)" and "box1 (3)". The label
        // and button lines below must keep the same pairing.
        goldCount1 = transform.Find("box1/Text").GetComponent<Text>();
        goldCount2 = transform.Find("box1 (1)/Text").GetComponent<Text>();
        goldCount3 = transform.Find("box1 (2)/Text").GetComponent<Text>();
        goldCount4 = transform.Find("box1 (5)/Text").GetComponent<Text>();
        goldCount5 = transform.Find("box1 (4)/Text").GetComponent<Text>();
        goldCount6 = transform.Find("box1 (3)/Text").GetComponent<Text>();

        // Indexing up to 5 requires rechargeDataList to hold at least six entries, otherwise List
        // throws ArgumentOutOfRangeException.
        goldCount1.text ="x"+ rechargeDataList[0].diamondCount.ToString();
        goldCount2.text = "x" + rechargeDataList[1].diamondCount.ToString();
        goldCount3.text = "x" + rechargeDataList[2].diamondCount.ToString();
        goldCount4.text = "x" + rechargeDataList[3].diamondCount.ToString();
        goldCount5.text = "x" + rechargeDataList[4].diamondCount.ToString();
        goldCount6.text = "x" + rechargeDataList[5].diamondCount.ToString();
        buttonIap = transform.Find("box1/Button").GetComponent<ButtonIap>();
        buttonIap1 = transform.Find("box1 (1)/Button").GetComponent<ButtonIap>();
        buttonIap2 = transform.Find("box1 (2)/Button").GetComponent<ButtonIap>();
        buttonIap3 = transform.Find("box1 (5)/Button").GetComponent<ButtonIap>();
        buttonIap4 = transform.Find("box1 (4)/Button").GetComponent<ButtonIap>();
        buttonIap5 = transform.Find("box1 (3)/Button").GetComponent<ButtonIap>();

        // Each rechargeId must be a key in iapProductDictionary. A missing id makes the Dictionary
        // indexer throw KeyNotFoundException and stops the rest of InitOnce.
        buttonIap.Init(GameData.Instance.iapProductDictionary[rechargeDataList[0].rechargeId]);
        buttonIap1.Init(GameData.Instance.iapProductDictionary[rechargeDataList[1].rechargeId]);
        buttonIap2.Init(GameData.Instance.iapProductDictionary[rechargeDataList[2].rechargeId]);
        buttonIap3.Init(GameData.Instance.iapProductDictionary[rechargeDataList[3].rechargeId]);
        buttonIap4.Init(GameData.Instance.iapProductDictionary[rechargeDataList[4].rechargeId]);
        buttonIap5.Init(GameData.Instance.iapProductDictionary[rechargeDataList[5].rechargeId]);

        close = transform.Find("Shop/Button_close").GetComponent<Button>();

        titleImg = transform.Find("Shop/box_title/Image").gameObject;
        title = transform.Find("Shop/box_title/Text").GetComponent<Text>();
        // Chinese shows the localized text title, and every other language shows the image title
        // instead.
        switch (LTLocalization.LanguageType)
        {
            case LanguageType.CN:
                titleImg.SetActive(false);
                title.gameObject.SetActive(true);
                break;
            default:
                titleImg.SetActive(true);
                title.gameObject.SetActive(false);
                break;

        }
        // The text is set for every language, so the label is filled even while hidden.
        title.text = "7".GetText();

        close.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            ContextManager.Instance.Pop();
        });

    }

}

/*
 * Runs a helmet-picking panel. Init caches the child widgets, keeps only the helmet entries of the
 * shared equipment list, and records the id in slot 0 of the first profile. While the panel is
 * enabled, scroll index changes, purchase events and ad events all lead to ShowHelmetInfo. It
 * redraws the stats, the choose button and a row of one to three buttons for the centred helmet.
 * Choose saves the centred helmet into profile slot 0 and posts EQUIP_HELMET. Init must run before
 * Start, because ShowHelmetInfo reads the list and widgets that Init fills.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class ChoseHelmetUIManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it points at the most recently awakened panel, or
    /// null after that panel is destroyed.
    /// </summary>
    public static ChoseHelmetUIManager Instance;

    /// <summary>
    /// Helmets in the same order as GameData's equipment list; ShowHelmetInfo and Choose index it
    /// with the scroll helper's CurrentIndex.
    /// </summary>
    private List<EquipData> helmetDataList;
    /// <summary>
    /// Captured once in Init and not updated by Choose; GetIndexByHelmetId treats "-1" as no helmet
    /// equipped.
    /// </summary>
    private string helmetId;

    private Image defenceProgressBar;
    private Image bloodProgressBar;
    private HelmetScrollRectHelper scrollRectHelper;

    private ButtonIap buttonIab;
    private ButtonCoin buttonCoin;
    private ButtonAds buttonAds;
    private Button buttonChose;

    /// <summary>
    /// Horizontal slots for the acquisition row: pos0 (0) for one button, pos1/pos2 (-144, 144) for
    /// two, pos3/pos4/pos5 (-200, 0, 200) for three.
    /// </summary>
    private float pos0;
    private float pos1 = -144f;
    private float pos2 = 144f;
    private float pos3 = -200f;
    private float pos4;
    private float pos5 = 200f;
    /// <summary>
    /// Rebuilt on every ShowHelmetInfo call, in the order coin, IAP, ads, or just the choose button
    /// when the helmet is owned.
    /// </summary>
    private List<Transform> buttonTransformList;


    /// <summary>
    /// Choose takes its equip branch while this is false.
    /// </summary>
    private bool choseStatus;
    /// <summary>
    /// Helmet most recently drawn by ShowHelmetInfo; UnlockHelmet, GoldBuyHelmet and OnPurchaseEnd
    /// all act on it.
    /// </summary>
    private EquipData helmetInfo;
    private Text defenceValue;
    private Text bloodValue;
    /// <summary>
    /// IAP product of the last drawn unowned helmet that has one; OnPurchaseEnd only reacts to
    /// events whose product id matches it.
    /// </summary>
    private IapProduct currentIapProduct;

    private void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    /// <summary>
    /// Start runs after Awake and OnEnable, so scrollRectHelper is already set when this first
    /// redraw runs.
    /// </summary>
    private void Start()
    {
        ShowHelmetInfo();
        buttonChose.onClick.AddListener(Choose);
    }

    /// <summary>
    /// The equip branch greys out and disables the button, then stores the centred helmet's id in
    /// EquipId[0] of the first profile. It saves the profile with WriteToProtobuf and notifies
    /// listeners through EventCenter.
    /// </summary>
    private void Choose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        if (!choseStatus)
        {
            buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("10");
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
            buttonChose.enabled = false;
            // The index is read at click time from the scroll helper rather than taken from
            // helmetInfo.
            var index = scrollRectHelper.CurrentIndex;
            GameData.Instance.profileList[0].EquipId[0] = helmetDataList[index].Id;
            // The profile is written before the notification is posted.
            GameData.Instance.profileList[0].WriteToProtobuf();
            Singleton<EventCenter>.Instance.PostNotification("EQUIP_HELMET", this, EventArgs.Empty);
        }
        else
        {
            buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("9");
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
            buttonChose.enabled = true;
        }
    }


    /// <summary>
    /// Gives the coin button the current helmet and UnlockHelmet as its success callback.
    /// </summary>
    private void GoldBuyHelmet()
    {
        buttonCoin.Init(helmetInfo, GameCashType.GOLD,UnlockHelmet);
    }

    /// <summary>
    /// Marks the helmet owned, updates the lock mark of the current scroll cell, and redraws so the
    /// row collapses to the choose button.
    /// </summary>
    private void UnlockHelmet()
    {
        helmetInfo.Own = true;
        scrollRectHelper.RefreshLock(scrollRectHelper.CurrentIndex);
        ShowHelmetInfo();
    }

    /// <summary>
    /// Paths are relative to this panel; if a child is missing, Find returns null and the
    /// GetComponent call throws.
    /// </summary>
    public void Init()
    {
        defenceProgressBar = transform.Find("bg_down/describe/defence/pg/image").GetComponent<Image>();
        buttonChose = transform.Find("bg_down/button_choose").GetComponent<Button>();
        buttonIab = transform.Find("bg_down/button_iab").GetComponent<ButtonIap>();
        buttonCoin = transform.Find("bg_down/button_coin").GetComponent<ButtonCoin>();
        buttonAds = transform.Find("bg_down/button_ads").GetComponent<ButtonAds>();

        defenceValue = transform.Find("bg_down/describe/defence/value").GetComponent<Text>();
        bloodProgressBar = transform.Find("bg_down/describe/defence/pg/image").GetComponent<Image>();
        bloodValue = transform.Find("bg_down/describe/defence/value").GetComponent<Text>();
        buttonTransformList = new List<Transform>();

        // The filter keeps the original order, which must line up with the cells the scroll helper
        // shows.
        helmetDataList = new List<EquipData>();
        var tempGameList = GameData.Instance.equipDataList;
        for (int i = 0; i < tempGameList.Count; i++)
        {
            if (tempGameList[i].position == EquipPartType.Helmet)
            {
                helmetDataList.Add(tempGameList[i]);
            }
        }

        // Slot 0 is the helmet slot here, the same index that Choose writes and ShowHelmetInfo
        // compares against.
        helmetId = GameData.Instance.profileList[0].EquipId[0];
    }

    /// <summary>
    /// Each subscription made here is removed in OnDisable, so disabling and re-enabling the panel
    /// does not register the handlers twice.
    /// </summary>
    private void OnEnable()
    {
        scrollRectHelper = transform.Find("bg_down/scrollrect").GetComponent<HelmetScrollRectHelper>();
        scrollRectHelper.indexChangeDelegate += ShowHelmetInfo;
        Singleton<EventCenter>.Instance.AddListener("iap_event", OnPurchaseEnd);
        Singleton<EventCenter>.Instance.AddListener("WatchAds_End", WatchAdsFinish);
    }

    private void OnDisable()
    {
        scrollRectHelper.indexChangeDelegate -= ShowHelmetInfo;
        Singleton<EventCenter>.Instance.RemoveListener("iap_event", OnPurchaseEnd);
        Singleton<EventCenter>.Instance.RemoveListener("WatchAds_End", WatchAdsFinish);
    }

    /// <summary>
    /// The cast assumes every "iap_event" carries IapEventArgs; other argument types would throw
    /// InvalidCastException.
    /// </summary>
    public void OnPurchaseEnd(object sender, EventArgs args)
    {
        IapEventArgs iapEvent = (IapEventArgs) args;
        if (currentIapProduct != null && iapEvent.Success && iapEvent.iapProductId == currentIapProduct.Id)
        {
            // Follows helmetInfo's product id to the product, then the product's ObjectId (set by
            // ShowHelmetInfo) to the equipment entry, and marks that entry owned.
            GameData.Instance.equipDataDictionary[GameData.Instance.iapProductDictionary[helmetInfo.IapProductId].ObjectId].Own = true;
            scrollRectHelper.RefreshLock(scrollRectHelper.CurrentIndex);
            ShowHelmetInfo();
        }
    }

    /// <summary>
    /// Only redraws the panel, so any state changed by the finished ad shows up in the buttons.
    /// </summary>
    public void WatchAdsFinish(object sender, EventArgs args)
    {
        ShowHelmetInfo();
    }

    private void ShowHelmetInfo()
    {
        var index = scrollRectHelper.CurrentIndex;
        // Out-of-range indices, such as -1 or any index into an empty list, leave the panel
        // unchanged.
        if (index < 0 || index >= helmetDataList.Count)
        {
            return;
        }

        helmetInfo = helmetDataList[index];
        // Compares against the live profile, not helmetId, so a helmet equipped during this
        // session shows as equipped.
        if (helmetInfo.Id == GameData.Instance.profileList[0].EquipId[0])
        {
            // Keys 10 and 9 here are the same text keys Choose uses for the equipped and
            // selectable labels.
            buttonChose.transform.Find("Text").GetComponent<XJText>().Reset(10);
            buttonChose.enabled = false;
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
        }
        else
        {
            buttonChose.transform.Find("Text").GetComponent<XJText>().Reset(9);
            buttonChose.enabled = true;
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
        }


        // Fill is property1 divided by the global value stored under "106"; Unity clamps
        // fillAmount to the range 0 to 1.
        defenceProgressBar.fillAmount = helmetInfo.property1/GameData.Instance.globalDataDictionary["106"].value;
        defenceValue.text = helmetInfo.property1 + string.Empty;

        // All four buttons are hidden first, so only those added to the list below become visible
        // again.
        buttonTransformList.Clear();
        buttonIab.gameObject.SetActive(false);
        buttonCoin.gameObject.SetActive(false);
        buttonChose.gameObject.SetActive(false);
        buttonAds.gameObject.SetActive(false);
        if (helmetInfo.Own)
        {
            buttonTransformList.Add(buttonChose.transform);
        }
        else
        {
            // Gold, IAP and ads are checked independently, so an unowned helmet can offer up to
            // three routes.
            if (helmetInfo.GoldNeed > 0)
            {
                buttonCoin.coinText.text = helmetInfo.GoldNeed + string.Empty;
                buttonTransformList.Add(buttonCoin.transform);
                GoldBuyHelmet();
            }

            if (helmetInfo.IapProductId != "-1")
            {
                // Stamping the helmet id onto the product lets OnPurchaseEnd map a completed
                // purchase back to this helmet.
                GameData.Instance.iapProductDictionary[helmetInfo.IapProductId].ObjectId = helmetInfo.Id;
                buttonIab.Init(GameData.Instance.iapProductDictionary[helmetInfo.IapProductId]);
                currentIapProduct = GameData.Instance.iapProductDictionary[helmetInfo.IapProductId];
                buttonTransformList.Add(buttonIab.transform);
            }

            if (helmetInfo.AdsNeed > 0)
            {
                buttonTransformList.Add(buttonAds.transform);
                buttonAds.Init(helmetInfo, GameCashType.AdsPoint, UnlockHelmet);
            }
        }


        // Example: an unowned helmet with GoldNeed 50, a product id other than "-1" and AdsNeed 0
        // gives coin at -144 and IAP at 144. An unowned helmet with no route gives count 0 and
        // leaves every button hidden.
        int temp = buttonTransformList.Count;
        if (temp == 1)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[0].localPosition = new Vector3(pos0, buttonTransformList[0].localPosition.y,
                buttonTransformList[0].localPosition.z);
        }
        else if (temp == 2)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[1].gameObject.SetActive(true);
            buttonTransformList[0].localPosition = new Vector3(pos1, buttonTransformList[0].localPosition.y,
                buttonTransformList[0].localPosition.z);
            buttonTransformList[1].localPosition = new Vector3(pos2, buttonTransformList[1].localPosition.y,
                buttonTransformList[1].localPosition.z);
        }
        else if (temp == 3)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[1].gameObject.SetActive(true);
            buttonTransformList[2].gameObject.SetActive(true);
            buttonTransformList[0].localPosition = new Vector3(pos3, buttonTransformList[0].localPosition.y,
                buttonTransformList[0].localPosition.z);
            buttonTransformList[1].localPosition = new Vector3(pos4, buttonTransformList[1].localPosition.y,
                buttonTransformList[1].localPosition.z);
            buttonTransformList[2].localPosition = new Vector3(pos5, buttonTransformList[2].localPosition.y,
                buttonTransformList[2].localPosition.z);
        }
    }

    /// <summary>
    /// Moves the scroll helper to the equipped helmet, or to index 0 when the id is "-1". If the
    /// list is empty, the loop never runs and the helper's Init is not called. If the id is not in
    /// the list, nothing happens.
    /// </summary>
    public void GetIndexByHelmetId()
    {
        for (int i = 0; i < helmetDataList.Count; i++)
        {
            if (helmetId == "-1") //不存在
            {
                scrollRectHelper.SetStartPosition(0);
                scrollRectHelper.Init();
                break;
            }

            if (helmetDataList[i].Id == helmetId)
            {
                scrollRectHelper.SetStartPosition(i);
                scrollRectHelper.Init();
            }
        }
    }
}

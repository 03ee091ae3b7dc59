/*
 * Runs the shoe-picking panel in the same way as the helmet panel, but uses profile slot 2, posts
 * EQUIP_SHOE and shows two stats plus a description. Init caches the widgets and filters the
 * equipment list to shoes. Scroll, purchase and ad events redraw the panel through ShowShoeInfo.
 * Choose saves the centred shoe and notifies listeners. Init must run before Start, since
 * ShowShoeInfo reads the list and widgets that Init fills.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using LitJson;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using Path = DG.Tweening.Plugins.Core.PathCore.Path;

public class ChoseShoeUIManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and nulled in OnDestroy; holds the latest awakened shoe panel.
    /// </summary>
    public static ChoseShoeUIManager Instance;

    /// <summary>
    /// Shoe entries in the original order of GameData's equipment list, indexed by the scroll
    /// helper's CurrentIndex.
    /// </summary>
    private List<EquipData> shoeDataList;
    /// <summary>
    /// Equipped shoe id read once in Init from slot 2; "-1" means none in GetIndexByShoeId.
    /// </summary>
    private string shoeId;

    private Image defenceProgressBar;
    private Image bloodProgressBar;
    /// <summary>
    /// Receives the localized text for key "19" on each redraw.
    /// </summary>
    private Text describeText;

    private ShoeScrollRectHelper scrollRectHelper;

    private ButtonIap buttonIab;
    private ButtonCoin buttonCoin;
    private ButtonAds buttonAds;
    private Button buttonChose;

    /// <summary>
    /// Row slots: pos0 (0) for one button, pos1/pos2 (-144, 144) for two, pos3/pos4/pos5 (-200, 0,
    /// 200) for three.
    /// </summary>
    private float pos0;
    private float pos1 = -144f;
    private float pos2 = 144f;
    private float pos3 = -200f;
    private float pos4;
    private float pos5 = 200f;
    /// <summary>
    /// Buttons to show in the current redraw, in coin, IAP, ads order, or only the choose button
    /// when owned.
    /// </summary>
    private List<Transform> buttonTransformList;


    private bool choseStatus;
    /// <summary>
    /// Shoe last drawn by ShowShoeInfo; the unlock and purchase handlers update it.
    /// </summary>
    private EquipData shoeInfo;
    private Text defenceValue;
    private Text bloodValue;
    /// <summary>
    /// Product of the last drawn unowned shoe that has one; purchase events are matched against its
    /// id.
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
    /// Runs after OnEnable has fetched scrollRectHelper, so the first redraw can read CurrentIndex.
    /// </summary>
    private void Start()
    {
        ShowShoeInfo();
        buttonChose.onClick.AddListener(Choose);
    }

    /// <summary>
    /// On the equip path it locks the button in its grey state, saves the centred shoe's id into
    /// EquipId[2] of the first profile, persists the profile and posts EQUIP_SHOE.
    /// </summary>
    private void Choose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        if (!choseStatus)
        {
            buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("10");
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
            buttonChose.enabled = false;
            // Uses the scroll position at click time, not the cached shoeInfo.
            var index = scrollRectHelper.CurrentIndex;
            GameData.Instance.profileList[0].EquipId[2] = shoeDataList[index].Id;
            GameData.Instance.profileList[0].WriteToProtobuf();
            Singleton<EventCenter>.Instance.PostNotification("EQUIP_SHOE", this, EventArgs.Empty);
        }
        else
        {
            buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("9");
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
            buttonChose.enabled = true;
        }
    }


    /// <summary>
    /// Gives the coin button the current shoe, with UnlockShoe to run on success.
    /// </summary>
    private void GoldBuyShoe()
    {
        buttonCoin.Init(shoeInfo, GameCashType.GOLD, UnlockShoe);
    }

    /// <summary>
    /// Marks the shoe owned, refreshes its cell's lock mark and redraws, which leaves only the
    /// choose button.
    /// </summary>
    private void UnlockShoe()
    {
        shoeInfo.Own = true;
        scrollRectHelper.RefreshLock(scrollRectHelper.CurrentIndex);
        ShowShoeInfo();
    }

    /// <summary>
    /// Find returns null for a missing child path, so a renamed child makes the GetComponent call
    /// throw.
    /// </summary>
    public void Init()
    {
        defenceProgressBar = transform.Find("bg_down/describe/defence/pg/image").GetComponent<Image>();
        describeText = transform.Find("bg_down/describe/Text").GetComponent<Text>();
        buttonChose = transform.Find("bg_down/button_choose").GetComponent<Button>();
        buttonIab = transform.Find("bg_down/button_iab").GetComponent<ButtonIap>();
        buttonCoin = transform.Find("bg_down/button_coin").GetComponent<ButtonCoin>();
        buttonAds = transform.Find("bg_down/button_ads").GetComponent<ButtonAds>();

        defenceValue = transform.Find("bg_down/describe/defence/value").GetComponent<Text>();
        bloodProgressBar = transform.Find("bg_down/describe/blood/pg/image").GetComponent<Image>();
        bloodValue = transform.Find("bg_down/describe/blood/value").GetComponent<Text>();
        buttonTransformList = new List<Transform>();

        // The order of shoeDataList has to match the scroll helper's cells, because both use the
        // same index.
        shoeDataList = new List<EquipData>();
        var tempGameList = GameData.Instance.equipDataList;
        for (int i = 0; i < tempGameList.Count; i++)
        {
            if (tempGameList[i].position == EquipPartType.Shoe)
            {
                shoeDataList.Add(tempGameList[i]);
            }
        }

        // Slot 2 holds the shoe; Choose writes and ShowShoeInfo compares against this same slot.
        shoeId = GameData.Instance.profileList[0].EquipId[2];
    }

    /// <summary>
    /// Handlers added here are removed in OnDisable, keeping exactly one subscription per enabled
    /// period.
    /// </summary>
    private void OnEnable()
    {
        scrollRectHelper = transform.Find("bg_down/scrollrect").GetComponent<ShoeScrollRectHelper>();
        scrollRectHelper.indexChangeDelegate += ShowShoeInfo;
        Singleton<EventCenter>.Instance.AddListener("iap_event", OnPurchaseEnd);
        Singleton<EventCenter>.Instance.AddListener("WatchAds_End", WatchAdsFinish);
    }

    private void OnDisable()
    {
        scrollRectHelper.indexChangeDelegate -= ShowShoeInfo;
        Singleton<EventCenter>.Instance.RemoveListener("iap_event", OnPurchaseEnd);
        Singleton<EventCenter>.Instance.RemoveListener("WatchAds_End", WatchAdsFinish);
    }

    /// <summary>
    /// The unchecked cast requires IapEventArgs; an unrelated success event or a non-matching
    /// product id is ignored.
    /// </summary>
    public void OnPurchaseEnd(object sender, EventArgs args)
    {
        var iapEvent = (IapEventArgs) args;
        if (currentIapProduct != null && iapEvent.Success && iapEvent.iapProductId == currentIapProduct.Id)
        {
            // Reaches the owned flag through the product's ObjectId, which ShowShoeInfo set to
            // this shoe's id.
            GameData.Instance.equipDataDictionary[GameData.Instance.iapProductDictionary[shoeInfo.IapProductId].ObjectId].Own = true;
            scrollRectHelper.RefreshLock(scrollRectHelper.CurrentIndex);
            ShowShoeInfo();
        }
    }

    /// <summary>
    /// A finished ad only triggers a redraw, so the buttons reflect whatever state the ad changed.
    /// </summary>
    public void WatchAdsFinish(object sender, EventArgs args)
    {
        ShowShoeInfo();
    }

    private void ShowShoeInfo()
    {
        var index = scrollRectHelper.CurrentIndex;
        // An index of -1, or any index when the list is empty, exits before any widget is touched.
        if (index < 0 || index >= shoeDataList.Count)
        {
            return;
        }

        shoeInfo = shoeDataList[index];
        // Checked against the live profile slot, so a shoe chosen this session shows as equipped.
        if (shoeInfo.Id == GameData.Instance.profileList[0].EquipId[2])
        {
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

        // The blood bar shows property1 against the global value under "106"; the defence bar
        // shows property2 against the value under "107". Unity clamps both fills to 0 through 1.
        bloodProgressBar.fillAmount = shoeInfo.property1/GameData.Instance.globalDataDictionary["106"].value;
        bloodValue.text = shoeInfo.property1 + string.Empty;
        defenceProgressBar.fillAmount = shoeInfo.property2 /GameData.Instance.globalDataDictionary["107"].value;
        defenceValue.text = shoeInfo.property2 + string.Empty;
        describeText.text = LTLocalization.GetText("19");

        // Hiding every button first means only the buttons added to the list below are shown
        // again.
        buttonTransformList.Clear();
        buttonIab.gameObject.SetActive(false);
        buttonCoin.gameObject.SetActive(false);
        buttonChose.gameObject.SetActive(false);
        buttonAds.gameObject.SetActive(false);
        if (shoeInfo.Own)
        {
            buttonTransformList.Add(buttonChose.transform);
        }
        else
        {
            // Each acquisition route is added independently, giving between zero and three
            // buttons.
            if (shoeInfo.GoldNeed > 0)
            {
                buttonCoin.coinText.text = shoeInfo.GoldNeed + string.Empty;
                buttonTransformList.Add(buttonCoin.transform);
                GoldBuyShoe();
            }

            if (shoeInfo.IapProductId != "-1")
            {
                // Writes the shoe id onto the shared product so OnPurchaseEnd can find which shoe
                // to unlock.
                GameData.Instance.iapProductDictionary[shoeInfo.IapProductId].ObjectId = shoeInfo.Id;
                buttonIab.Init(GameData.Instance.iapProductDictionary[shoeInfo.IapProductId]);
                currentIapProduct = GameData.Instance.iapProductDictionary[shoeInfo.IapProductId];
                buttonTransformList.Add(buttonIab.transform);
            }

            if (shoeInfo.AdsNeed > 0)
            {
                buttonTransformList.Add(buttonAds.transform);
                buttonAds.Init(shoeInfo, GameCashType.AdsPoint, UnlockShoe);
            }
        }


        // Example: gold 0, a product id and AdsNeed 3 give IAP at -144 and ads at 144. If all
        // three routes are present, coin, IAP and ads sit at -200, 0 and 200.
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
    /// Positions the scroll helper on the equipped shoe, or at 0 for "-1". An empty list or an id
    /// that is not in the list leaves the helper uninitialized here.
    /// </summary>
    public void GetIndexByShoeId()
    {
        for (int i = 0; i < shoeDataList.Count; i++)
        {
            if (shoeId == "-1") //不存在
            {
                scrollRectHelper.SetStartPosition(0);
                scrollRectHelper.Init();
                break;
            }

            if (shoeDataList[i].Id == shoeId)
            {
                scrollRectHelper.SetStartPosition(i);
                scrollRectHelper.Init();
            }
        }
    }
}

/*
 * Manages the selection panel for Body-slot equipment. Init gathers the Body entries from GameData
 * and the currently equipped body id, and a ClothScrollRectHelper supplies the index of the
 * current entry. Each index change, successful purchase or finished ad calls ShowClothInfo. That
 * method shows the entry's property value and then either a choose button for owned items or the
 * gold, in-app purchase and ads unlock buttons that apply, laid out by their count. Choosing
 * writes the id into slot 1 of the first profile, saves it and posts EQUIP_CLOTH. Init has to run
 * before Start, whose ShowClothInfo call reads the fields Init fills.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class ChoseClothUIManager : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake and cleared in OnDestroy, so it points at the instance that woke
    /// most recently.
    /// </summary>
    public static ChoseClothUIManager Instance;
    //all cloths
    private List<EquipData> clothDataList;
    /// <summary>
    /// Equipped body id, read once in Init. The value "-1" makes GetIndexByClothId start at index
    /// 0.
    /// </summary>
    private string clothId;
    private Image defenceProgressBar;
    private Image bloodProgressBar;
    private ClothScrollRectHelper scrollRectHelper;
    private ButtonIap buttonIab;
    private ButtonCoin buttonCoin;
    private ButtonAds buttonAds;
    private Button buttonChose;
    /// <summary>
    /// Local x positions for the visible buttons: -144/144 for two buttons and -200/pos4/200 for
    /// three. pos0 and pos4 stay at 0, which places a lone button, or the middle one of three, at x
    /// 0.
    /// </summary>
    private float pos1 = -144;
    private float pos2 = 144;
    private float pos3 = -200;
    private float pos0;
    private float pos4;
    private float pos5 = 200;
    private List<Transform> buttonTransformList;
    private bool choseStatus = false;
    private EquipData clothInfo;
    private Text defenceValue;
    private Text bloodValue;
    /// <summary>
    /// Product of the last entry shown with an in-app purchase option; OnPurchaseEnd ignores
    /// results for any other product id.
    /// </summary>
    private IapProduct currentIapProduct;

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    private void Start()
    {
        ShowClothInfo();
        buttonChose.onClick.AddListener(Choose);
    }

    /// <summary>
    /// Equips the current entry. It greys out and disables the button, stores the entry id in
    /// EquipId[1] of profile 0, persists the profile with WriteToProtobuf and posts EQUIP_CLOTH to
    /// listeners.
    /// </summary>
    private void Choose()
    {
        AudioManager.Instance.PlayTone("UI_Click");
        if (!choseStatus)
        {
            buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("10");
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
            buttonChose.enabled = false;
            int index = scrollRectHelper.CurrentIndex;
            GameData.Instance.profileList[0].EquipId[1] = clothDataList[index].Id;
            GameData.Instance.profileList[0].WriteToProtobuf();
            EventCenter.Instance.PostNotification("EQUIP_CLOTH", this, EventArgs.Empty);
        }
        else
        {
            buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("9");
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
            buttonChose.enabled = true;
        }
    }

    /// <summary>
    /// Configures the gold button for the current clothInfo, with UnlockCloth as its success
    /// callback.
    /// </summary>
    private void GoldBuyCloth()
    {
        buttonCoin.Init(clothInfo, GameCashType.GOLD, UnlockCloth);
    }

    /// <summary>
    /// Shared success callback for gold and ad unlocks. It marks the entry owned, refreshes the
    /// lock at the current index and redraws, which replaces the unlock buttons with the choose
    /// button.
    /// </summary>
    private void UnlockCloth()
    {
        clothInfo.Own = true;
        scrollRectHelper.RefreshLock(scrollRectHelper.CurrentIndex);
        ShowClothInfo();
    }

    /// <summary>
    /// Looks up the panel children, then builds clothDataList by keeping only entries whose
    /// position is Body, in their original order. ShowClothInfo uses the scroll helper's
    /// CurrentIndex as an index into this list.
    /// </summary>
    public void Init()
    {
        defenceProgressBar = transform.Find("bg_down/describe/blood/pg/image").GetComponent<Image>();
        buttonChose = transform.Find("bg_down/button_choose").GetComponent<Button>();
        buttonIab = transform.Find("bg_down/button_iab").GetComponent<ButtonIap>();
        buttonCoin = transform.Find("bg_down/button_coin").GetComponent<ButtonCoin>();
        buttonAds = transform.Find("bg_down/button_ads").GetComponent<ButtonAds>();
        defenceValue = transform.Find("bg_down/describe/blood/value").GetComponent<Text>();
        bloodProgressBar = transform.Find("bg_down/describe/blood/pg/image").GetComponent<Image>();
        bloodValue = transform.Find("bg_down/describe/blood/value").GetComponent<Text>();
        buttonTransformList = new List<Transform>();
        //get all cloth data
        clothDataList = new List<EquipData>();
        List<EquipData> tempList = GameData.Instance.equipDataList;
        for (int i = 0; i < tempList.Count; i++)
        {
            if (tempList[i].position == EquipPartType.Body)
            {
                clothDataList.Add(tempList[i]);
            }
        }
        //get clothId
        clothId = GameData.Instance.profileList[0].EquipId[1];
    }

    /// <summary>
    /// The scroll helper is looked up here rather than in Init because OnDisable needs it to
    /// unsubscribe. Each enable adds one set of subscriptions, and OnDisable removes that set.
    /// </summary>
    private void OnEnable()
    {
        scrollRectHelper = transform.Find("bg_down/scrollrect").GetComponent<ClothScrollRectHelper>();
        scrollRectHelper.indexChangeDelegate += ShowClothInfo;
        EventCenter.Instance.AddListener("iap_event", OnPurchaseEnd);
        EventCenter.Instance.AddListener("WatchAds_End", WatchAdsFinish);
    }

    private void OnDisable()
    {
        scrollRectHelper.indexChangeDelegate -= ShowClothInfo;
        EventCenter.Instance.RemoveListener("iap_event", OnPurchaseEnd);
        EventCenter.Instance.RemoveListener("WatchAds_End", WatchAdsFinish);
    }

    /// <summary>
    /// Only a successful purchase of the product shown last counts. Ownership is set on the equip
    /// whose id ShowClothInfo stored in the product's ObjectId.
    /// </summary>
    public void OnPurchaseEnd(object sender, EventArgs args)
    {
        // The explicit cast throws InvalidCastException if iap_event is posted with arguments of
        // another type.
        IapEventArgs iapEventArgs = (IapEventArgs)args;
        if (iapEventArgs.Success)
        {
            if (currentIapProduct != null && iapEventArgs.iapProductId == currentIapProduct.Id)
            {
                GameData.Instance.equipDataDictionary[GameData.Instance.iapProductDictionary[clothInfo.IapProductId].ObjectId].Own = true;
                scrollRectHelper.RefreshLock(scrollRectHelper.CurrentIndex);
                ShowClothInfo();
            }
        }
    }

    /// <summary>
    /// Redraws the current entry after an ad finishes, so the display reflects any ad-based change.
    /// </summary>
    public void WatchAdsFinish(object sender, EventArgs args)
    {
        ShowClothInfo();
    }

    /// <summary>
    /// An index outside the list, such as -1 or any index on an empty list, returns without
    /// changing anything.
    /// </summary>
    private void ShowClothInfo()
    {
        int index = scrollRectHelper.CurrentIndex;
        if (index < 0 || index >= clothDataList.Count)
        {
            return;
        }
        clothInfo = clothDataList[index];
        // The equipped entry gets a grey, disabled button; any other entry gets the red, enabled
        // one.
        if (clothInfo.Id == GameData.Instance.profileList[0].EquipId[1])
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

        // The fill is property1 relative to the global value under key "107"; Unity clamps
        // fillAmount to the range 0..1.
        defenceProgressBar.fillAmount = clothInfo.property1 / GameData.Instance.globalDataDictionary["107"].value;
        defenceValue.text = clothInfo.property1 + "";
 
        buttonTransformList.Clear();

        // All four buttons are hidden first. Only those added to buttonTransformList are shown
        // again: the choose button for owned entries, otherwise gold, purchase and ads in that
        // order.
        buttonIab.gameObject.SetActive(false);
        buttonCoin.gameObject.SetActive(false);
        buttonChose.gameObject.SetActive(false);
        buttonAds.gameObject.SetActive(false);

        if (clothInfo.Own)
        {
            buttonTransformList.Add(buttonChose.transform);
        }
        else
        {
            if (clothInfo.GoldNeed > 0)
            {
                buttonCoin.coinText.text = clothInfo.GoldNeed + "";
                buttonTransformList.Add(buttonCoin.transform);
                GoldBuyCloth();
            }

            // "-1" marks an entry with no in-app product. Pointing the product's ObjectId at this
            // entry is how OnPurchaseEnd finds the equip to unlock.
            if (clothInfo.IapProductId != "-1")
            {
                GameData.Instance.iapProductDictionary[clothInfo.IapProductId].ObjectId = clothInfo.Id;
                buttonIab.Init(GameData.Instance.iapProductDictionary[clothInfo.IapProductId]);
                currentIapProduct = GameData.Instance.iapProductDictionary[clothInfo.IapProductId];
                buttonTransformList.Add(buttonIab.transform);
            }

            if (clothInfo.AdsNeed> 0)
            {
                buttonTransformList.Add(buttonAds.transform);
                buttonAds.Init(clothInfo, GameCashType.AdsPoint, UnlockCloth);
            }
        }

        // Layout by count: one button goes at pos0, two at pos1/pos2, three at pos3/pos4/pos5. An
        // unowned entry with no gold, product or ads cost shows no button at all.
        int num = buttonTransformList.Count;
        if (num == 1)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[0].localPosition = new Vector3(pos0, buttonTransformList[0].localPosition.y, buttonTransformList[0].localPosition.z);
        }
        else if (num == 2)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[1].gameObject.SetActive(true);

            buttonTransformList[0].localPosition = new Vector3(pos1, buttonTransformList[0].localPosition.y, buttonTransformList[0].localPosition.z);
            buttonTransformList[1].localPosition = new Vector3(pos2, buttonTransformList[1].localPosition.y, buttonTransformList[1].localPosition.z);
        }
        else if (num == 3)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[1].gameObject.SetActive(true);
            buttonTransformList[2].gameObject.SetActive(true);

            buttonTransformList[0].localPosition = new Vector3(pos3, buttonTransformList[0].localPosition.y, buttonTransformList[0].localPosition.z);
            buttonTransformList[1].localPosition = new Vector3(pos4, buttonTransformList[1].localPosition.y, buttonTransformList[1].localPosition.z);
            buttonTransformList[2].localPosition = new Vector3(pos5, buttonTransformList[2].localPosition.y, buttonTransformList[2].localPosition.z);
        }
    }

    /// <summary>
    /// Starts the scroll view at the equipped entry: "-1" starts at 0, otherwise the matching list
    /// index is used. When nothing matches, or the list is empty, the helper is neither positioned
    /// nor initialised.
    /// </summary>
    public void GetIndexByClothId()
    {
        for (int i = 0; i < clothDataList.Count; i++)
        {
            if (clothId == "-1")
            {
                scrollRectHelper.SetStartPosition(0);
                scrollRectHelper.Init();
                break;
            }
            if (clothDataList[i].Id == clothId)
            {
                scrollRectHelper.SetStartPosition(i);
                scrollRectHelper.Init();
            }
        }
    }
}

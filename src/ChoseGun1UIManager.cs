/*
 * Drives the secondary-weapon picker. Init caches the panel's child widgets, builds a weapon list
 * that leaves out unowned Compose guns, and takes the starting gun id from the profile's second
 * weapon slot, falling back to the first. OnEnable hooks ShowGunPower to the scroll helper's index
 * changes and to purchase and ad notifications. ShowGunPower redraws the stat bars and action
 * buttons for whichever weapon is centred. Choose stores the centred weapon's Id in WeaponId[1],
 * saves the profile and posts EQUIP_GUN1. ShowGunPower uses widget fields that Init assigns, so
 * Init must run before Start and before any scrolling.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;
using System;

public class ChoseGun1UIManager : MonoBehaviour
{
    /// <summary>
    /// Points at the last instance to run Awake and is set back to null in OnDestroy.
    /// </summary>
    public static ChoseGun1UIManager Instance;
    /// <summary>
    /// Every entry of GameData.Instance.weaponDataList except Compose-type guns not yet owned, kept
    /// in the same order; GetIndexByGunId searches it.
    /// </summary>
    private List<WeaponData> gunDataList;
    /// <summary>
    /// Id of the weapon to scroll to first: WeaponId[1] when the profile has a non-empty second
    /// slot, otherwise WeaponId[0].
    /// </summary>
    private string gunId; 
    /// <summary>
    /// Global table; ShowGunPower divides each stat by the value stored under keys "3" to "7" to
    /// fill that stat's bar.
    /// </summary>
    private Dictionary<string, GlobalData> globalData;
    private Image damageProgressBar, recoilProgressBar, reloadTimeProgressBar, fireRateProgressBar, AMMOProgressBar;
    private Text gunNameText;
    private Gun1ScrollRectHelper scrollRectHelper1; 
    private ButtonIap buttonIab;
    private ButtonCoin buttonCoin;
    private ButtonAds buttonAds;
    private Button buttonChose; 
    /// <summary>
    /// Local x positions for the action buttons: pos0 for a single button, pos1 and pos2 for a
    /// pair, pos3 to pos5 for three; y and z are left as they are.
    /// </summary>
    private float pos0 = 0f, pos1 = -144f, pos2 = 144f, pos3 = -200f, pos4 = 0f, pos5 = 200f;
    /// <summary>
    /// Buttons that ShowGunPower will show, in left-to-right order; it is cleared and rebuilt on
    /// every call.
    /// </summary>
    private List<Transform> buttonTransformList;
    private bool choseStatus;//0为chose 1选中
    /// <summary>
    /// Weapon currently centred in the scroll view, set by ShowGunPower and read by UnlockGun,
    /// GoldBuyGun and OnPurchaseEnd.
    /// </summary>
    private WeaponData gunInfo;
    private Text damageValue, recoilValue, reloadTimeValue, fireRateValue, AMMOValue;
    /// <summary>
    /// IAP product last offered by ShowGunPower; OnPurchaseEnd ignores purchase events for any
    /// other product id. It keeps its old value when the centred gun has no product.
    /// </summary>
    private IapProduct currentIapProduct;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        Instance = null;
    }

    // Use this for initialization
    void Start()
    {
        // Draws the initially centred weapon once; later redraws come from the scroll helper's
        // index-change delegate.
        ShowGunPower();
        buttonChose.onClick.AddListener(Choose);
    }

    void Choose()
    {
        // A profile with only one slot is grown to two, keeping the first id and leaving the
        // second empty, so index 1 can be written below; e.g. ["A"] becomes ["A", ""].
        if (GameData.Instance.profileList[0].WeaponId.Length < 2)
        {
            string firstId = GameData.Instance.profileList[0].WeaponId[0];
            GameData.Instance.profileList[0].WeaponId = new string[] { firstId, string.Empty };
        }
        AudioManager.Instance.PlayTone("UI_Click");
        // choseStatus is false by default, so a click takes this branch: grey and disable the
        // button, store the centred weapon in slot 1, persist with WriteToProtobuf and notify
        // EQUIP_GUN1 listeners.
        if (!choseStatus)
        {
            buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("10");
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
            buttonChose.enabled = false;
            int gunIndex = scrollRectHelper1.CurrentIndex;
            GameData.Instance.profileList[0].WeaponId[1] = scrollRectHelper1.weaponDataList1[gunIndex].Id;
            GameData.Instance.profileList[0].WriteToProtobuf();
            Singleton<EventCenter>.Instance.PostNotification("EQUIP_GUN1", this, EventArgs.Empty);
        }
        else
        {
            buttonChose.transform.Find("Text").GetComponent<Text>().text = LTLocalization.GetText("9");
            buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
            buttonChose.enabled = true;
        }
    }

    private void GoldBuyGun()
    {
        // Hands the coin button the centred gun, the GOLD currency and UnlockGun as the callback
        // for a completed purchase.
        buttonCoin.Init(gunInfo, GameCashType.GOLD, UnlockGun);
    }

    private void UnlockGun()
    {
        // Marks the weapon held in gunInfo as owned and redraws, so the choose button replaces the
        // purchase buttons.
        gunInfo.Own = true;
        ShowGunPower();
    }

    public void Init()
    { 
        // Each path is relative to this panel; a renamed or missing child makes Find return null
        // and the GetComponent call on it throw.
        damageProgressBar = transform.Find("bg_down/power/damage/pg/image").GetComponent<Image>();
        recoilProgressBar = transform.Find("bg_down/power/recoil/pg/image").GetComponent<Image>();
        reloadTimeProgressBar = transform.Find("bg_down/power/reloadTime/pg/image").GetComponent<Image>();
        fireRateProgressBar = transform.Find("bg_down/power/firerate/pg/image").GetComponent<Image>();
        AMMOProgressBar = transform.Find("bg_down/power/AMMO/pg/image").GetComponent<Image>();
        gunNameText = transform.Find("bg_down/power/Text").GetComponent<Text>();
        buttonChose = transform.Find("bg_down/button_choose").GetComponent<Button>();
        buttonIab = transform.Find("bg_down/button_iab").GetComponent<ButtonIap>();
        buttonCoin = transform.Find("bg_down/button_coin").GetComponent<ButtonCoin>();
        buttonAds = transform.Find("bg_down/button_ads").GetComponent<ButtonAds>();
        
        damageValue = transform.Find("bg_down/power/damage/value").GetComponent<Text>();
        recoilValue = transform.Find("bg_down/power/recoil/value").GetComponent<Text>();
        reloadTimeValue = transform.Find("bg_down/power/reloadTime/value").GetComponent<Text>();
        AMMOValue = transform.Find("bg_down/power/AMMO/value").GetComponent<Text>();
        fireRateValue = transform.Find("bg_down/power/firerate/value").GetComponent<Text>();

        buttonTransformList = new List<Transform>();
        globalData = GameData.Instance.globalDataDictionary;
        gunDataList = new List<WeaponData>();
        // Compose guns the player does not own are left out; all other weapons are copied in
        // order.
        for (int i = 0; i < GameData.Instance.weaponDataList.Count; i++)
        {
            if (GameData.Instance.weaponDataList[i].Type == GunType.Compose && !GameData.Instance.weaponDataList[i].Own)
            {
                continue;
            }
            gunDataList.Add(GameData.Instance.weaponDataList[i]);
        }
        // Prefer the second slot when it exists and holds an id; an empty or absent second slot
        // falls back to the first.
        if (GameData.Instance.profileList[0].WeaponId.Length > 1)
        {
            if (GameData.Instance.profileList[0].WeaponId[1] != string.Empty)
            {
                gunId = GameData.Instance.profileList[0].WeaponId[1];
            }
            else
            {
                gunId = GameData.Instance.profileList[0].WeaponId[0];
            }
        }
        else
        {
            gunId = GameData.Instance.profileList[0].WeaponId[0];
        }
    }

    void OnEnable()
    {
        // Looked up on every enable; OnDisable uses this same reference to remove the handler, so
        // subscriptions stay paired.
        scrollRectHelper1 = transform.Find("bg_down/scrollrect").GetComponent<Gun1ScrollRectHelper>();
        scrollRectHelper1.indexChangeDelegate += ShowGunPower;
        Singleton<EventCenter>.Instance.AddListener("iap_event", OnPurchaseEnd);
        Singleton<EventCenter>.Instance.AddListener("WatchAds_End", WatchAdsFinish);
    }

    void OnDisable()
    {
        scrollRectHelper1.indexChangeDelegate -= ShowGunPower;
        Singleton<EventCenter>.Instance.RemoveListener("iap_event", OnPurchaseEnd);
        Singleton<EventCenter>.Instance.RemoveListener("WatchAds_End", WatchAdsFinish);
    }

    public void OnPurchaseEnd(object sender, EventArgs args)
    {
        // A direct cast, so args that are not IapEventArgs throw InvalidCastException.
        IapEventArgs eventArgs = (IapEventArgs)args;
        if (currentIapProduct != null && eventArgs.Success && eventArgs.iapProductId == currentIapProduct.Id)
        {
            // Uses the ObjectId that ShowGunPower stored on the product to find the weapon entry
            // in weaponDataDictionary and mark it owned.
            GameData.Instance.weaponDataDictionary[GameData.Instance.iapProductDictionary[gunInfo.IapProductId].ObjectId].Own = true;
            ShowGunPower();
        }
    }

    public void WatchAdsFinish(object sender, EventArgs args)
    {
        // Redraws the centred weapon on any WatchAds_End notification; the arguments are not read.
        ShowGunPower();
    }

    private void ShowGunPower()
    {
        int index = scrollRectHelper1.CurrentIndex;
        // Out-of-range indices, including -1 and any index into an empty list, leave the panel
        // unchanged.
        if (index < 0 || index >= scrollRectHelper1.weaponDataList1.Count)
        {
            return;
        }
        gunInfo = scrollRectHelper1.weaponDataList1[index];
        // The centred gun is greyed and disabled when it already fills either slot, so one weapon
        // cannot be chosen for both; a filled slot shows text entry 10, a free gun entry 9 with
        // the red sprite.
        if (GameData.Instance.profileList[0].WeaponId.Length > 1)
        {
            if (gunInfo.Id == GameData.Instance.profileList[0].WeaponId[1])
            {
                buttonChose.transform.Find("Text").GetComponent<XJText>().Reset(10);
                buttonChose.enabled = false;
                buttonChose.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
            }
            else if (gunInfo.Id == GameData.Instance.profileList[0].WeaponId[0])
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
        }
        else
        {
            if (gunInfo.Id == GameData.Instance.profileList[0].WeaponId[0])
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
        }
       
        // Each bar fills by the stat divided by its global reference value: damage by key 3, fire
        // rate 4, ammo 5, reload time 6, recoil 7; Unity clamps fillAmount to 0..1.
        damageProgressBar.fillAmount = gunInfo.attackValue / globalData["3"].value;
        damageValue.text = "" + (gunInfo.attackValue);
        recoilValue.text = "" + gunInfo.maximumrecoil;
        recoilProgressBar.fillAmount = gunInfo.maximumrecoil / globalData["7"].value;
        reloadTimeValue.text = "" + (gunInfo.clipFedTime);
        reloadTimeProgressBar.fillAmount = gunInfo.clipFedTime / globalData["6"].value;
        fireRateValue.text = "" + (gunInfo.fireRate);
        fireRateProgressBar.fillAmount = gunInfo.fireRate / globalData["4"].value;
        AMMOValue.text = "" + (gunInfo.capasity);
        AMMOProgressBar.fillAmount = gunInfo.capasity / globalData["5"].value;
        gunNameText.text = gunInfo.gunName;
        buttonTransformList.Clear();
        // All four buttons are hidden first; only those added to buttonTransformList are switched
        // back on below.
        buttonIab.gameObject.SetActive(false);
        buttonCoin.gameObject.SetActive(false);
        buttonChose.gameObject.SetActive(false);
        buttonAds.gameObject.SetActive(false);
        // Owned guns show only the choose button; unowned guns get one button per unlock route, in
        // coin, IAP, ads order, which is also their left-to-right order.
        if (gunInfo.Own)
        {
            buttonTransformList.Add(buttonChose.transform);
        }
        else
        {
            if(gunInfo.GoldNeed > 0)
            {
                buttonCoin.coinText.text = "" + gunInfo.GoldNeed;
                buttonTransformList.Add(buttonCoin.transform);
                GoldBuyGun();
            }
            if(gunInfo.IapProductId != "-1")
            {
                // Tags the product with this gun's Id so OnPurchaseEnd can map a completed
                // purchase back to the weapon.
                GameData.Instance.iapProductDictionary[gunInfo.IapProductId].ObjectId = gunInfo.Id;
                buttonIab.Init(GameData.Instance.iapProductDictionary[gunInfo.IapProductId]);
                currentIapProduct = GameData.Instance.iapProductDictionary[gunInfo.IapProductId];
                buttonTransformList.Add(buttonIab.transform);
            }
            if(gunInfo.AdsNeed > 0)
            {
                buttonTransformList.Add(buttonAds.transform);
                buttonAds.Init(gunInfo, GameCashType.AdsPoint, UnlockGun);
            }
        }
        // Spreads the visible buttons: one sits at x 0, two at -144 and 144, three at -200, 0 and
        // 200. An unowned gun with no gold price, no product and no ad cost adds none, so no
        // button is shown.
        int count = buttonTransformList.Count;
        if (count == 1)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[0].localPosition = new Vector3(pos0, buttonTransformList[0].localPosition.y, buttonTransformList[0].localPosition.z);
        }
        else if(count == 2)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[1].gameObject.SetActive(true);
            buttonTransformList[0].localPosition = new Vector3(pos1, buttonTransformList[0].localPosition.y, buttonTransformList[0].localPosition.z);
            buttonTransformList[1].localPosition = new Vector3(pos2, buttonTransformList[1].localPosition.y, buttonTransformList[1].localPosition.z);
        }
        else if (count == 3)
        {
            buttonTransformList[0].gameObject.SetActive(true);
            buttonTransformList[1].gameObject.SetActive(true);
            buttonTransformList[2].gameObject.SetActive(true);
            buttonTransformList[0].localPosition = new Vector3(pos3, buttonTransformList[0].localPosition.y, buttonTransformList[0].localPosition.z);
            buttonTransformList[1].localPosition = new Vector3(pos4, buttonTransformList[1].localPosition.y, buttonTransformList[1].localPosition.z);
            buttonTransformList[2].localPosition = new Vector3(pos5, buttonTransformList[2].localPosition.y, buttonTransformList[2].localPosition.z);
        }
    }

    public void GetIndexByGunId()
    {
        // Counts unowned Compose entries before the match, so the start position is i minus that
        // count; e.g. a match at i = 4 after one such entry starts at 3.
        int step = 0;
        if (GameData.Instance.profileList[0].WeaponId.Length > 1)
        {
            // With no second-slot id, or a one-slot profile, the view starts at position 0 without
            // searching.
            if (GameData.Instance.profileList[0].WeaponId[1] != string.Empty)
            {
                for (int i = 0; i < gunDataList.Count; i++)
                {
                    if (gunDataList[i].Type == GunType.Compose && !gunDataList[i].Own)
                    {
                        step++;
                    }
                    else
                    {
                        // SetStartPosition and Init run once per matching entry; if no entry
                        // matches gunId, neither is called.
                        if (gunDataList[i].Id == gunId)
                        {
                            scrollRectHelper1.SetStartPosition(i - step);
                            scrollRectHelper1.Init();
                        }
                    }
                }
            }
            else
            {
                scrollRectHelper1.SetStartPosition(0);
                scrollRectHelper1.Init();
            }
        }
        else
        {
            scrollRectHelper1.SetStartPosition(0);
            scrollRectHelper1.Init();
        }
    }
  
}

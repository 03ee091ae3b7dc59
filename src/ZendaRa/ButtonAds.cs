/*
 * Sets up a button that unlocks a gun or a head, body or shoe equipment item by spending the first
 * profile's ad count. Init first picks the label font by language. For GameCashType.AdsPoint it
 * then shows the item's AdsNeed and, unless the item is owned or sits in a mismatched slot,
 * disables the button with a gray sprite when the count is short or enables it with a red one.
 * Finally it clears code-added click listeners and, for AdsPoint only, attaches a handler that
 * spends AdsNeed when the count allows, shows "remaining/needed" and calls successEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

namespace ZendaRa
{
    public class ButtonAds : MonoBehaviour
    {
        public Text adsText;

        ZendaRaObject zendaRaObject;

        public void Init(ZendaRaObject zendaRaObject, GameCashType type, System.Action successEvent)
        {
            this.zendaRaObject = zendaRaObject;

            // The Button must sit on this GameObject; without it, Init logs an error and returns
            // after setting the font, attaching no handler.
            var btn = GetComponent<Button>();

            switch (LTLocalization.LanguageType)
            {
                case LanguageType.English:
                    adsText.font = Resources.Load<Font>("Fonts/white2/white2");
                    break;
                default:
                    // Every language other than English uses the same font.
                    adsText.font = Resources.Load<Font>("Fonts/造字工房坚黑");
                    break;
            }

            if (btn == null)
            {
                Debug.LogError("CoinButton 为空");
                return;
            }

            // Label text and lock state are set only when adsText is assigned and the cash type is
            // AdsPoint; otherwise the button keeps its current look.
            if (adsText != null)
            {
                if (type == GameCashType.AdsPoint)
                {
                    switch (zendaRaObject.ObjectType)
                    {
                        case ZendaRaObjectType.Gun:
                            // This is a direct cast, so a Gun object that is not a WeaponData
                            // throws InvalidCastException.
                            var gInfo = (WeaponData)zendaRaObject;
                            adsText.text = gInfo.AdsNeed.ToString();

                            // Owned items get only the label; the button keeps whatever enabled
                            // state and sprite it already had.
                            if (gInfo.Own)
                                break;
                            //锁1
                            if (GameData.Instance.profileList[0].AdsCount < gInfo.AdsNeed)
                            {
                                // With AdsCount 2 and AdsNeed 3 the button is disabled and gray;
                                // at 3 or more it is enabled and red.
                                btn.enabled = false;
                                // Sprites come from the "btnSpriteArray" collection by the key
                                // "btn_gray" or "btn_red".
                                btn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
                            }
                            else
                            {
                                btn.enabled = true;
                                btn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
                            }
                            break;
                        case ZendaRaObjectType.Helmet:
                            var hInfo = (EquipData)zendaRaObject;
                            adsText.text = hInfo.AdsNeed.ToString();

                            // A Helmet whose position is not Head gets only its label; the Cloth
                            // and Shoe cases below apply the same rule for Body and Shoe.
                            if (hInfo.Own || hInfo.position != EquipPartType.Head)
                                break;
                            //锁1
                            if (GameData.Instance.profileList[0].AdsCount < hInfo.AdsNeed)
                            {
                                btn.enabled = false;
                                btn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
                            }
                            else
                            {
                                btn.enabled = true;
                                btn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
                            }
                            break;
                        case ZendaRaObjectType.Cloth:
                            var oInfo = (EquipData)zendaRaObject;
                            adsText.text = oInfo.AdsNeed.ToString();

                            if (oInfo.Own || oInfo.position != EquipPartType.Body)
                                break;
                            //锁1
                            if (GameData.Instance.profileList[0].AdsCount < oInfo.AdsNeed)
                            {
                                btn.enabled = false;
                                btn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
                            }
                            else
                            {
                                btn.enabled = true;
                                btn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
                            }
                            break;
                        case ZendaRaObjectType.Shoe:
                            var sInfo = (EquipData)zendaRaObject;
                            adsText.text = sInfo.AdsNeed.ToString();

                            if (sInfo.Own || sInfo.position != EquipPartType.Shoe)
                                break;
                            //锁1
                            if (GameData.Instance.profileList[0].AdsCount < sInfo.AdsNeed)
                            {
                                btn.enabled = false;
                                btn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_gray"];
                            }
                            else
                            {
                                btn.enabled = true;
                                btn.image.sprite = ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["btnSpriteArray"]["btn_red"];
                            }
                            break;
                    }
                }
            }

            // Clearing first keeps repeated Init calls from stacking handlers; in Unity this
            // removes only listeners added from code, not ones set in the Inspector.
            btn.onClick.RemoveAllListeners();

            if (type == GameCashType.AdsPoint)
            {
                btn.onClick.AddListener(() =>
                {
                    AudioManager.Instance.PlayTone("UI_Click");
                    // The lambda captures the zendaRaObject parameter and successEvent, so each
                    // click uses the item passed to the latest Init.
                    switch (zendaRaObject.ObjectType)
                    {
                        case ZendaRaObjectType.Gun:
                            var gInfo = (WeaponData)zendaRaObject;
                            //锁1
                            if (GameData.Instance.profileList[0].AdsCount >= gInfo.AdsNeed)
                            {
                                // With AdsCount 5 and AdsNeed 3, the count drops to 2, the label
                                // becomes "2/3" and successEvent runs; with AdsCount below
                                // AdsNeed, the click changes nothing beyond the sound.
                                GameData.Instance.profileList[0].AdsCount -= gInfo.AdsNeed;
                                adsText.text = GameData.Instance.profileList[0].AdsCount + "/" + gInfo.AdsNeed;

                                // successEvent is optional; a null one is skipped.
                                if (successEvent != null)
                                    successEvent();
                            }
                            break;
                        case ZendaRaObjectType.Helmet:
                            var hInfo = (EquipData)zendaRaObject;
                            // Returning from the lambda here has the same effect as break, since
                            // nothing follows the switch.
                            if (hInfo.position != EquipPartType.Head)
                                return;
                            //锁1
                            if (GameData.Instance.profileList[0].AdsCount >= hInfo.AdsNeed)
                            {
                                GameData.Instance.profileList[0].AdsCount -= hInfo.AdsNeed;
                                adsText.text = GameData.Instance.profileList[0].AdsCount + "/" + hInfo.AdsNeed;

                                if (successEvent != null)
                                    successEvent();
                            }
                            break;
                        case ZendaRaObjectType.Cloth:
                            var oInfo = (EquipData)zendaRaObject;
                            if (oInfo.position != EquipPartType.Body)
                                return;
                            //锁1
                            if (GameData.Instance.profileList[0].AdsCount >= oInfo.AdsNeed)
                            {
                                GameData.Instance.profileList[0].AdsCount -= oInfo.AdsNeed;
                                adsText.text = GameData.Instance.profileList[0].AdsCount + "/" + oInfo.AdsNeed;

                                if (successEvent != null)
                                    successEvent();
                            }
                            break;
                        case ZendaRaObjectType.Shoe:
                            var sInfo = (EquipData)zendaRaObject;
                            if (sInfo.position != EquipPartType.Shoe)
                                return;
                            //锁1
                            if (GameData.Instance.profileList[0].AdsCount >= sInfo.AdsNeed)
                            {
                                GameData.Instance.profileList[0].AdsCount -= sInfo.AdsNeed;
                                adsText.text = GameData.Instance.profileList[0].AdsCount + "/" + sInfo.AdsNeed;

                                if (successEvent != null)
                                    successEvent();
                            }
                            break;
                    }

                   
                });
            }
        }
    }
}

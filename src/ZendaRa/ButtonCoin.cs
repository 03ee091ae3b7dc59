/*
 * Sets up a gold-purchase button for an item. Init picks the price label's font for the current
 * language and then replaces the button's click handlers. For the Coin cash type, a click checks
 * profile 0's gold against the item's GoldNeed. If there is enough, it deducts the cost and calls
 * successEvent; otherwise it pushes the not-enough-gold tip. Any other cash type leaves the button
 * with no click handlers.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZendaRa
{
    public class ButtonCoin : MonoBehaviour
    {
        public Text coinText;
        private ZendaRaObject zendaRaObject;

        public void Init(ZendaRaObject zendaRaObject, GameCashType type, Action successEvent)
        {
            this.zendaRaObject = zendaRaObject;
            var button = GetComponent<Button>();
            switch (LTLocalization.LanguageType)
            {
                case LanguageType.EN:
                    coinText.font = Resources.Load<Font>("Fonts/white2/white2");
                    break;
                default:
                    coinText.font = Resources.Load<Font>("Fonts/造字工房坚黑");
                    break;
            }


            // The font is already set by the time this check returns early.
            if (button == null)
            {
                UnityEngine.Debug.LogError("CoinButton 为空");
                return;
            }

            button.onClick.RemoveAllListeners();
            // Any other cash type leaves the listeners cleared, so a click does nothing.
            if (type == GameCashType.Coin)
            {
                button.onClick.AddListener(delegate
                {
                    AudioManager.Instance.PlayTone("UI_Click");
                    // ObjectType decides the cast: Gun must be a WeaponData and the others an
                    // EquipData, or the cast throws. Object types not listed here do nothing.
                    switch (zendaRaObject.ObjectType)
                    {
                        case ZendaRaObjectType.Gun:
                            var wdGun = (WeaponData) zendaRaObject;
                            // Equal amounts pass. With 500 gold and a GoldNeed of 300, gold drops
                            // to 200 and successEvent runs; with a GoldNeed of 600, the tip is
                            // pushed and gold stays unchanged.
                            if (GameData.Instance.profileList[0].Gold >= wdGun.GoldNeed)
                            {
                                // Gold is deducted before successEvent runs, so the callback
                                // already sees the new balance.
                                GameData.Instance.profileList[0].Gold -= wdGun.GoldNeed;
                                if (successEvent != null) successEvent();
                            }
                            else
                            {
                                Singleton<ContextManager>.Instance.Push(new NoGoldTipContext());
                            }


                            break;
                        case ZendaRaObjectType.Helmet:
                            var edHelmet = (EquipData) zendaRaObject;
                            // The equip slot must agree with the object type; a helmet whose
                            // position isn't Head does nothing on click, neither charging nor
                            // showing the tip.
                            if (edHelmet.position == EquipPartType.Head)
                            {
                                if (GameData.Instance.profileList[0].Gold >= edHelmet.GoldNeed)
                                {
                                    GameData.Instance.profileList[0].Gold -= edHelmet.GoldNeed;
                                    if (successEvent != null) successEvent();
                                }
                                else
                                {
                                    Singleton<ContextManager>.Instance.Push(new NoGoldTipContext());
                                }
                            }

                            break;
                        case ZendaRaObjectType.Cloth:
                            var equipDataCloth = (EquipData) zendaRaObject;
                            if (equipDataCloth.position == EquipPartType.Body)
                            {
                                if (GameData.Instance.profileList[0].Gold >= equipDataCloth.GoldNeed)
                                {
                                    GameData.Instance.profileList[0].Gold -= equipDataCloth.GoldNeed;
                                    if (successEvent != null) successEvent();
                                }
                                else
                                {
                                    Singleton<ContextManager>.Instance.Push(new NoGoldTipContext());
                                }
                            }

                            break;
                        case ZendaRaObjectType.Shoe:
                            var edShoe = (EquipData) zendaRaObject;
                            if (edShoe.position == EquipPartType.Shoe)
                            {
                                if (GameData.Instance.profileList[0].Gold >= edShoe.GoldNeed)
                                {
                                    GameData.Instance.profileList[0].Gold -= edShoe.GoldNeed;
                                    if (successEvent != null) successEvent();
                                }
                                else
                                {
                                    Singleton<ContextManager>.Instance.Push(new NoGoldTipContext());
                                }
                            }

                            break;
                    }
                });
            }
        }
    }
}

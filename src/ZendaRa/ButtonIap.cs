/*
 * Sets the language font and the price tag on a store button, then makes a purchase request for
 * that product's Id its only click action.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ZendaRa
{
    public class ButtonIap : MonoBehaviour
    {
        public Text priceText;

        public void Init(IapProduct po)
        {
            switch (LTLocalization.LanguageType)
            {
                case LanguageType.EN:
                    priceText.font = Resources.Load<Font>("Fonts/white2/white2");
                    break;
                default:
                    priceText.font = Resources.Load<Font>("Fonts/造字工房坚黑");
                    break;
            }


            priceText.text = po.PriceTag;
            var button = GetComponent<Button>();
            // The price text is already filled in when a missing Button stops the setup.
            if (button == null)
            {
                Debugx.LogError("CoinButton 为空");
                return;
            }

            button.onClick.RemoveAllListeners();
            // Clearing first means repeated Init calls leave a single purchase handler, for the
            // latest product.
            button.onClick.AddListener(delegate { PluginManager.Instance.BuyProduct(po.Id); });
        }
    }
}

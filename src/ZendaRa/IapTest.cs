/*
 * Posts a successful purchase event for a product from iapProductList while F1–F5 is held. This
 * lets the purchase handler run without a store.
 */
using UnityEngine;
using ZendaRa;
using DG.Tweening;

namespace ZendaRa
{
    //内购模块
    public class IapTest : MonoBehaviour
    {
        void Update()
        {
            // GetKey is true on every frame the key is held, so one press can post the event, and
            // grant gold, many times. Only the first held key in this chain fires.
            if (Input.GetKey(KeyCode.F1))
            {
                Singleton<EventCenter>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[0].Id));
            }
            else if (Input.GetKey(KeyCode.F2))
            {
                Singleton<EventCenter>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[1].Id));
            }
            else if (Input.GetKey(KeyCode.F3))
            {
                Singleton<EventCenter>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[2].Id));
            }
            else if (Input.GetKey(KeyCode.F4))
            {
                // F4 and F5 use indices 4 and 5, so no key posts index 3.
                Singleton<EventCenter>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[4].Id));
            }
            else if (Input.GetKey(KeyCode.F5))
            {
                Singleton<EventCenter>.Instance.PostNotification("iap_event", this, new IapEventArgs(true, GameData.Instance.iapProductList[5].Id));
            }
        }
    }
}

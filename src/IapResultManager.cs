/*
 * Adds gold to the first profile when a successful purchase event arrives, then pops the current
 * context. While the component is enabled it listens for purchase events. ProcessIapResult
 * compares the purchased product id with the store ids of the first six recharge entries, in
 * order. The first match adds that entry's diamondCount.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZendaRa;

public class IapResultManager : MonoBehaviour
{
    void OnEnable()
    {
        // Registered on every enable, so handlers follow the component's active state rather than
        // its lifetime.
        Singleton<EventCenter>.Instance.AddListener("iap_event", ProcessIapResult);
        Singleton<EventCenter>.Instance.AddListener("non_consumable_restore", ProcessNonConsumableRestore);
    }
    void OnDisable()
    {
        Singleton<EventCenter>.Instance.RemoveListener("iap_event", ProcessIapResult);
    }
    public void ProcessIapResult(object sender, EventArgs args)
    {
        List<RechargeData> rechargeDataList = GameData.Instance.rechargeDataList;
        Dictionary<string, IapProduct> dic = GameData.Instance.iapProductDictionary;
        ZendaRa.IapEventArgs purchaseArgs = (ZendaRa.IapEventArgs)args;
        if (purchaseArgs.Success)
        {
            // The first matching entry wins and the rest are not checked. If the list has fewer
            // entries than a comparison reaches, indexing throws. An id that matches none of the
            // six adds no gold.
            if (purchaseArgs.iapProductId == GameData.Instance.iapProductDictionary[rechargeDataList[0].rechargeId].Id)
            {
                GameData.Instance.profileList[0].Gold += rechargeDataList[0].diamondCount;
            }
            else if (purchaseArgs.iapProductId == dic[rechargeDataList[1].rechargeId].Id)
            {
                GameData.Instance.profileList[0].Gold += rechargeDataList[1].diamondCount;
            }
            else if (purchaseArgs.iapProductId == dic[rechargeDataList[2].rechargeId].Id)
            {
                GameData.Instance.profileList[0].Gold += rechargeDataList[2].diamondCount;
            }
            else if (purchaseArgs.iapProductId == dic[rechargeDataList[3].rechargeId].Id)
            {
                GameData.Instance.profileList[0].Gold += rechargeDataList[3].diamondCount;
            }
            else if (purchaseArgs.iapProductId == dic[rechargeDataList[4].rechargeId].Id)
            {
                GameData.Instance.profileList[0].Gold += rechargeDataList[4].diamondCount;
            }
            else if (purchaseArgs.iapProductId == dic[rechargeDataList[5].rechargeId].Id)
            {
                GameData.Instance.profileList[0].Gold += rechargeDataList[5].diamondCount;
            }
            // Runs after any successful event, whether or not a product matched. A failed event
            // skips both the gold and the Pop.
            Singleton<ContextManager>.Instance.Pop();
        }
    }

    public void ProcessNonConsumableRestore(object sender, EventArgs args)
    {
    }
}

/*
 * Sets up one ingredient slot on a compose screen. It finds the slot's icon, mask and count text,
 * looks up how many of the item the player holds, and decides whether the slot is masked and
 * clickable. A click plays the click sound and hands the item id to the caller's callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Compose_element : MonoBehaviour
{
    private Button itemBtn;
    private Text countText;
    private GameObject mask;
    private Image icon;

    private int itemCount;
    public void Init(string itemId, int count, bool isHad, Action<string> callback)
    {
        itemBtn = GetComponent<Button>();
        icon = transform.Find("icon").GetComponent<Image>();
        mask = transform.Find("mask").gameObject;
        countText = GetComponentInChildren<Text>();
        // The last matching Compound_Chip record wins; if none matches, itemCount keeps its
        // previous value, which is 0 on a fresh component.
        for (int i = 0; i < GameData.Instance.itemRecordDataList.Count; i++)
        {
            if (GameData.Instance.itemRecordDataList[i].ItemID == itemId && GameData.Instance.itemRecordDataList[i].Type == ItemType.Compound_Chip)
            {
                itemCount = GameData.Instance.itemRecordDataList[i].Quantity;
            }
        }

        icon.sprite = ZendaRa.ZendaRaData.Instance.spriteCollectionConfig.uiSpriteCollectionDictionary["bagpack"][itemId];
        icon.SetNativeSize();
        countText.text = itemCount + "";
        // Example: isHad with count 3 and 2 held leaves the slot masked and clickable; 3 held
        // unmasks it and disables the button; isHad with count 1 or less is unmasked.
        if (isHad)
        {
            if (count > 1)
            {
                if (itemCount >= count)
                {
                    itemBtn.enabled = false;
                    countText.gameObject.SetActive(true);
                    mask.SetActive(false);
                }
                else
                {
                    itemBtn.enabled = true;
                    countText.gameObject.SetActive(true);
                    mask.SetActive(true);
                }
            }
            else
            {
                itemBtn.enabled = false;
                countText.gameObject.SetActive(true);
                mask.SetActive(false);
            }
        }
        else {
            itemBtn.enabled = true;
            countText.gameObject.SetActive(false);
            mask.SetActive(true);
        }
        itemBtn.gameObject.SetActive(true);

        
        itemBtn.onClick.AddListener(()=>{
            // 点击音效
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            callback(itemId);
        });
    }
}

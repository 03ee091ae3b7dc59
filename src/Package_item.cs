/*
 * A bag slot component. Init stores the item id and an index, finds the count label (the second
 * child) and the "icon" image, and wires the slot's button to play a click tone and then call the
 * caller's callback with id, type and index. Only the stackable types Consume, Compound_Chip and
 * Compound_Full show a count, which RefreshCount reads from GameData's shared item record list.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using ZendaRa;

public class Package_item : MonoBehaviour {

    Button itemBtn;
    Text countText;
    Image icon;
    int id;

    [HideInInspector]
    public string itemId;

    public void Init(string itemId, ItemType type, int id, Action<string,ItemType,int> callback)
    {
        this.itemId = itemId;
        this.id = id;
        countText = transform.GetChild(1).GetComponent<Text>();
        icon = transform.Find("icon").GetComponent<Image>();

        itemBtn = GetComponent<Button>();
        itemBtn.onClick.AddListener(() =>
        {
            AudioManager.Instance.PlayTone("UI_Click");
            callback(itemId,type,id);
        });

        if (type == ItemType.Consume || type == ItemType.Compound_Chip || type == ItemType.Compound_Full)
        {
            countText.gameObject.SetActive(true);
            RefreshCount(itemId, type);
        }
    }

    /// <summary>
    /// 刷新道具数量
    /// </summary>
    public void RefreshCount(string id,ItemType type)
    {
        for (int i = 0; i < GameData.Instance.itemRecordDataList.Count; i++)
        {
            // Every record that matches both id and type overwrites the label, so the last match
            // wins. With no match, the text keeps its previous value.
            if (GameData.Instance.itemRecordDataList[i].ItemID == id && GameData.Instance.itemRecordDataList[i].Type == type)
                countText.text = GameData.Instance.itemRecordDataList[i].Quantity +"";
        }
    }
}

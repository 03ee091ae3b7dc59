/*
 * Binds a button so a click plays the UI click sound and passes itemId to the callback; clearing
 * listeners first lets Init be called again.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Compose_item : MonoBehaviour {
    private Button itemBtn;
    public void Init(string itemId, Action<string> callback) {
        itemBtn = GetComponent<Button>();
        itemBtn.onClick.RemoveAllListeners();
        itemBtn.onClick.AddListener(()=>{
            // 点击音效
            ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
            callback(itemId);
        });
    }
}

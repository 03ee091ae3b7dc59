/*
 * Shows the first profile's gold on a label and opens the coin shop when the label's button is
 * clicked. OnEnable picks a font for the current language, refreshes the label and subscribes
 * Refresh to that profile's gold event. OnDisable removes the handler again, so enabling the
 * object again doesn't stack duplicate handlers.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CoinDisplay : MonoBehaviour
{
    public Text coinText;
    public Button coinBtn;

    // Use this for initialization
    void Start()
    {
        Refresh(0);
        // Clearing first leaves exactly one click handler, even if listeners were already attached
        // in the scene.
        coinBtn.onClick.RemoveAllListeners();
        coinBtn.onClick.AddListener(OnCoinButtonClick);
    }

    void OnCoinButtonClick()
    {
        ZendaRa.AudioManager.Instance.PlayTone("UI_Click");
        ZendaRa.Singleton<ZendaRa.ContextManager>.Instance.Push(new BuyCoinContext());
    }


    /// <summary>
    /// The label always shows profile 0's current Gold and gap is never read, so the event only
    /// triggers a fresh read.
    /// </summary>
    public void Refresh(int gap)
    {
        if (coinText != null)
        {
            coinText.text = GameData.Instance.profileList[0].Gold + "";
        }
    }

    private void OnEnable()
    {
        switch (ZendaRa.LTLocalization.LanguageType)
        {
            case ZendaRa.LanguageType.EN:
                coinText.font = Resources.Load<Font>("Fonts/Impact");
                break;
            default:
                coinText.font = Resources.Load<Font>("Fonts/造字工房坚黑");
                break;
        }

        Refresh(0);
        GameData.Instance.profileList[0].goldRefreshEvent += Refresh;
    }

    private void OnDisable()
    {
        // Checked because GameData can already be gone when this component is disabled during
        // teardown.
        if (GameData.Instance != null)
            GameData.Instance.profileList[0].goldRefreshEvent -= Refresh;
    }
}

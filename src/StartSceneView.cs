/*
 * Start screen: Start finds its UI children, creates the framework from "Prefab/Framework",
 * subscribes to its load event and shows the Chinese logo for CN or the other logo for any other
 * language. Update copies framework progress into the bar until loading finishes. On FINISH the
 * bar is filled, the tap handler is attached, a localized prompt appears and an interstitial is
 * requested; a tap plays a click and loads HomeScene.
 */
using UnityEngine;
using UnityEngine.UI;
using ZendaRa;

public class StartSceneView : MonoBehaviour
{
	Button startSceneViewBtn;
	GameObject logo_CHN;
	GameObject logo_US;
	Image progressImg;
	Text text;
	bool loadOver;

	void Start()
	{
		startSceneViewBtn = transform.Find("StartSceneView").GetComponent<Button>();
		logo_CHN = transform.Find("StartSceneView/Logo_CHN").gameObject;
		logo_US = transform.Find("StartSceneView/Logo_US").gameObject;
		progressImg = transform.Find("StartSceneView/ProgressBG/Progress").GetComponent<Image>();
		text = transform.Find("StartSceneView/Text").GetComponent<Text>();
		ZendaRaFramework framework = ZendaRaFramework.Create("Prefab/Framework");
		framework.loadEvent += LoadEventSuccess;
		loadOver = false;

		switch (LTLocalization.LanguageType)
		{
			case LanguageType.CN:
				logo_CHN.SetActive(true);
				logo_US.SetActive(false);
				break;
			default:
				logo_CHN.SetActive(false);
				logo_US.SetActive(true);
				break;
		}
	}
	void Update()
	{
		if (!loadOver)
		{
			progressImg.fillAmount = ZendaRaFramework.Instance.progress;
		}
	}

	private void LoadEventSuccess(LoadEvenetType obj)
	{
		if (obj == LoadEvenetType.FINISH)
		{
			loadOver = true;
			progressImg.fillAmount = 1;
			startSceneViewBtn.onClick.AddListener(LoadScreenToHomeScene);
			text.gameObject.SetActive(true);
			text.text = LTLocalization.GetText("1");

			PluginManager.Instance.RequestInterstitial(AdsPosition.GameStart);
		}
		else if (obj == LoadEvenetType.NETWORK_TIMEOUT)
		{
			// A timeout only changes the text; the tap handler stays unattached.
			text.text = "Request timeout";
		}
	}

	private void LoadScreenToHomeScene()
	{
		AudioManager.Instance.PlayTone("UI_Click");
		Singleton<SMSceneManager>.Instance.LoadScreen("HomeScene");
	}
}

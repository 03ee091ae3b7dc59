/*
 * Builds the battle-failure screen and routes the player onward. InitOnce runs first: it finds the
 * text and button children by path, attaches the four click handlers, enables buttons depending on
 * a saved PlayerPrefs key, plays a tone and fills every label with localized text. OnEnter pauses
 * game time. Every click handler plays a click, loads a scene and unpauses, so the pause is lifted
 * whichever button is chosen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using ZendaRa;

public class FailView: BaseView
{
	Text titleText;
	Text upgradePlayerText;
	Text upgradeSwitchText;
	Text refightText;
	Text confirmText;

	Button buttonUpgradePlayer;
	Button buttonSwitchPlayer;
	Button buttonQuit;
	Button buttonRefight;
	GameObject titleImg;
	
	public override void InitOnce (BaseContext context)
	{
		base.InitOnce (context);
		// Paths are relative to this view's transform: the title and the upgrade/switch buttons
		// sit under FailViewBG, while the refight and quit buttons are direct children. A path
		// that does not match the prefab makes Find return null, and the GetComponent call then
		// throws.
		titleText = transform.Find("FailViewBG/box_title/title").GetComponent<Text>();
		titleImg = transform.Find("FailViewBG/box_title/Image").gameObject;
		
		upgradePlayerText = transform.Find("FailViewBG/ButtonUpgrade/Text").GetComponent<Text>();
		upgradeSwitchText = transform.Find("FailViewBG/ButtonSwitchPlayer/Text").GetComponent<Text>();

		refightText = transform.Find("ButtonRefight/Text").GetComponent<Text>();
		confirmText = transform.Find("ButtonQuit/Text").GetComponent<Text>();
		
		buttonUpgradePlayer = transform.Find("FailViewBG/ButtonUpgrade").GetComponent<Button>();
		buttonSwitchPlayer = transform.Find("FailViewBG/ButtonSwitchPlayer").GetComponent<Button>();
		buttonQuit = transform.Find("ButtonQuit").GetComponent<Button>();
		buttonRefight = transform.Find("ButtonRefight").GetComponent<Button>();

		buttonUpgradePlayer.onClick.AddListener(OnClickButtonUpgrade);
		buttonSwitchPlayer.onClick.AddListener(OnClickButtonSwitchPlayer);
		buttonQuit.onClick.AddListener(OnClickButtonQuit);
		buttonRefight.onClick.AddListener(OnClickButtonRefight);

		// Without the "17001" key, only refight keeps its Button component enabled. A disabled
		// Button gets no click events while its object stays visible.
		if(PlayerPrefs.HasKey("17001")){
			buttonUpgradePlayer.enabled = true;
			buttonSwitchPlayer.enabled = true;
			buttonQuit.enabled = true;
			buttonRefight.enabled = true;
		}else{
			buttonUpgradePlayer.enabled = false;
			buttonSwitchPlayer.enabled = false;
			buttonQuit.enabled = false;
			buttonRefight.enabled = true;
		}



		AudioManager.Instance.PlayTone ("shibai");

		titleText.text = LTLocalization.GetText ("23");
		upgradePlayerText.text = LTLocalization.GetText ("24");
		upgradeSwitchText.text = LTLocalization.GetText ("25");
		refightText.text = LTLocalization.GetText ("26");
		confirmText.text = LTLocalization.GetText ("1018");
	}

	public override void OnEnter (BaseContext context)
	{
		base.OnEnter (context);

		// Every click handler below calls UnPause(true) to undo this pause.
		TimeManager.Instance.Pause (true);
	}

	public override void OnExit (BaseContext context)
	{
		base.OnExit (context);
	}

	public override void OnPause (BaseContext context)
	{
		base.OnPause (context);
	}

	public override void OnResume (BaseContext context)
	{
		base.OnResume (context);
	}

	void OnClickButtonUpgrade()
	{
		AudioManager.Instance.PlayTone("UI_Click");
		Singleton<SMSceneManager>.Instance.LoadScreen ("HomeScene");
		// The mode is stored in a static field, so it survives the scene load started on the line
		// before. Switch and quit store HomeView_gun and HomeView_Map the same way.
		HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_character;
		TimeManager.Instance.UnPause (true);
	}



	void OnClickButtonSwitchPlayer()
	{
		AudioManager.Instance.PlayTone("UI_Click");
		Singleton<SMSceneManager>.Instance.LoadScreen ("HomeScene");
		HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_gun;
		TimeManager.Instance.UnPause (true);
	}

	void OnClickButtonQuit()
	{
		AudioManager.Instance.PlayTone("UI_Click");
		Singleton<SMSceneManager>.Instance.LoadScreen ("HomeScene");
		HomeSceneManager.enterHomeSceneMode = EnterHomeSceneMode.HomeView_Map;
		TimeManager.Instance.UnPause (true);
	}

	void OnClickButtonRefight()
	{
		AudioManager.Instance.PlayTone("UI_Click");
		// Refight sets no home mode. It reloads FightScene, where FightSceneManager.Start calls
		// Init directly.
		Singleton<SMSceneManager>.Instance.LoadScreen ("FightScene");
		TimeManager.Instance.UnPause (true);
	}
}

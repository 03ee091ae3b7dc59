// Scene 2, FightScene, and scene 3, FightScene_Test: the fight. The UIRoot canvas carries the fight's managers
// (FightSceneManager fetches the others from its own object; the icon triggers find DoorManager and
// TreasureManager on "UIRoot"); the background is instantiated under the empty BGRoot; the main camera
// follows the player with CameraMove, and the backgrounds' parallax listens to its ContentHelper.
using UnityEngine;
using UnityEngine.EventSystems;
using ZendaRa;
using ZendaRa.StrategyGameKit;

public static partial class Scenes
{
	static void FightScene()
	{
		GameObject camera = MainCamera();
		camera.GetComponent<Camera>().orthographicSize = 3.9f;
		camera.AddComponent<CameraMove>();
		camera.AddComponent<ContentHelper>();

		GameObject uiRoot = new GameObject("UIRoot");
		uiRoot.tag = "UIRoot";
		uiRoot.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;
		uiRoot.AddComponent<FightSceneManager>();
		uiRoot.AddComponent<CharacterLoader>();
		uiRoot.AddComponent<StageSaveHeap>();
		uiRoot.AddComponent<DoorManager>();
		uiRoot.AddComponent<TreasureManager>();

		new GameObject("DropPackManager").AddComponent<DropPackManager>();
		new GameObject("BGRoot").tag = "BGRoot";
		new GameObject("EventSystem").AddComponent<EventSystem>();
	}

	// The test scene holds the same, plus the developer keys (speed, editor pause, right-drag camera);
	// FightSceneManager loads the framework itself there and adds the test panel.
	static void FightScene_Test()
	{
		FightScene();
		GameObject tools = new GameObject("DevTools");
		tools.AddComponent<TimeMachine>();
		tools.AddComponent<KeyBoardExtension>();
		tools.AddComponent<CameraSlider>();
	}
}

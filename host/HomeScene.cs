// Scene 1, HomeScene: the home menu. HomeSceneManager pushes the hub view under the UIRoot canvas.
using UnityEngine;
using UnityEngine.EventSystems;
using ZendaRa;

public static partial class Scenes
{
	static void HomeScene()
	{
		MainCamera();

		GameObject uiRoot = new GameObject("UIRoot");
		uiRoot.tag = "UIRoot";
		uiRoot.AddComponent<Canvas>().renderMode = RenderMode.ScreenSpaceCamera;

		new GameObject("HomeSceneManager").AddComponent<HomeSceneManager>();
		new GameObject("EventSystem").AddComponent<EventSystem>();
	}
}

// Scene 0, StartScene: the loading screen (StartSceneView and the children it looks up) and the objects
// that keep themselves across scenes: StorySystem, UmengManager, MessengerHelper.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
	static void StartScene()
	{
		MainCamera();

		// The StartSceneView component sits on the canvas itself, while the child named
		// "StartSceneView" carries the image and button.
		GameObject canvas = new GameObject("Canvas");
		canvas.AddComponent<Canvas>();
		canvas.AddComponent<StartSceneView>();
		// Child parents with worldPositionStays false, so each child keeps its local zero position
		// under its parent.
		GameObject view = Child(canvas, "StartSceneView");
		view.AddComponent<Image>();
		view.AddComponent<Button>();
		Child(view, "Logo_CHN").AddComponent<Image>();
		Child(view, "Logo_US").AddComponent<Image>();
		// The progress image starts with no fill.
		Child(Child(view, "ProgressBG"), "Progress").AddComponent<Image>().fillAmount = 0f;
		GameObject text = Child(view, "Text");
		text.AddComponent<Text>();
		// The text starts hidden.
		text.SetActive(false);

		new GameObject("EventSystem").AddComponent<EventSystem>();

		StorySystem storySystem = new GameObject("StorySystem").AddComponent<StorySystem>();
		storySystem.Stories = new Story[4];
		// i + 1 runs from 1 to 4, so the paths end in Script01 to Script04.
		for (int i = 0; i < 4; i++) storySystem.Stories[i] = Resources.Load<Story>("Prefab/StoryScript/Script0" + (i + 1));
		// The header list starts with only the first story.
		storySystem.StoryHeader = new List<Story> { storySystem.Stories[0] };

		new GameObject("UmengManager").AddComponent<UmengManager>();
		new GameObject("MessengerHelper").AddComponent<MessengerHelper>();
	}
}

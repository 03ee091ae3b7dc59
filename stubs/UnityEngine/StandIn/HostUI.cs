// Stand-in for the Unity player's input and UI event system, the engine-surface part of the host's commands:
// tap, press, release, touch, untouch, key, keyup, gui, slide; and what `show` tells of UI components and IMGUI.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.StandIn
{
	public static partial class Host
	{
		static partial void AddUICommands(Dictionary<string, Action<string>> commands)
		{
			commands["tap"] = Tap;
			commands["press"] = arg => Press(arg, true);
			commands["release"] = arg => Press(arg, false);
			commands["touch"] = Touch;
			commands["untouch"] = arg => Input.FieldTouch(false, Vector2.zero);
			commands["key"] = arg => Input.Key(arg.Trim(), true);
			commands["keyup"] = arg => Input.Key(arg.Trim(), false);
			commands["gui"] = Gui;
			commands["slide"] = Slide;
		}

		// Its Button if interactable, else its pointer handlers (down, up), else OnMouseDown. A Button whose own
		// Image is disabled takes no tap: Unity's raycast reaches a Button only through an enabled graphic.
		static void Tap(string path)
		{
			GameObject go = Find(path);
			if (go == null) return;
			Button button = go.GetComponent<Button>();
			Image image = go.GetComponent<Image>();
			if (button != null && image != null && !image.enabled)
			{
				Console.WriteLine("tap: " + path + " has its Image off");
				return;
			}
			if (button != null && button.IsActive() && button.interactable)
			{
				EventSystem.selected = go;
				button.onClick.Invoke();
				return;
			}
			PointerEventData e = new PointerEventData { position = ScreenPoint(go) };
			bool handled = Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
			handled |= Send<IPointerUpHandler>(go, h => h.OnPointerUp(e));
			if (!handled && !TapMouseDown(go))
				Console.WriteLine("tap: " + path + (button != null ? " is not interactable" : " takes no tap"));
		}

		// press: pointer enter, down and begin-drag on PATH, the pointer held over UI; release: up, drag, end-drag,
		// exit. Released on another object, the pointer has moved there: the drag from the pressed object carries
		// that delta. Drag events go to the nearest object up the hierarchy that takes them, as in Unity.
		static GameObject pressed;
		static Vector2 pressPoint;

		static void Press(string path, bool down)
		{
			GameObject go = Find(path);
			if (go == null) return;
			PointerEventData e = new PointerEventData { position = ScreenPoint(go) };
			EventSystem.pointerOverUI = down;
			Input.Mouse(down, e.position);
			if (down)
			{
				EventSystem.selected = go;
				pressed = go;
				pressPoint = e.position;
				Send<IPointerEnterHandler>(go, h => h.OnPointerEnter(e));
				Send<IPointerDownHandler>(go, h => h.OnPointerDown(e));
				Send<IBeginDragHandler>(DragTarget(go), h => h.OnBeginDrag(e));
			}
			else
			{
				GameObject from = pressed != null ? pressed : go;
				e.delta = pressed != null ? new Vector2(e.position.x - pressPoint.x, e.position.y - pressPoint.y) : Vector2.zero;
				pressed = null;
				Send<IPointerUpHandler>(go, h => h.OnPointerUp(e));
				Send<IDragHandler>(DragTarget(from), h => h.OnDrag(e));
				Send<IEndDragHandler>(DragTarget(from), h => h.OnEndDrag(e));
				Send<IPointerExitHandler>(go, h => h.OnPointerExit(e));
			}
		}

		static GameObject DragTarget(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent)
				if (t.GetComponent<IDragHandler>() != null) return t.gameObject;
			return go;
		}

		// touch X Y: a finger on the field at that screen pixel (not over UI), held until untouch.
		static void Touch(string arg)
		{
			string[] xy = arg.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			float x, y;
			if (xy.Length != 2 || !float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
				|| !float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
			{
				Console.WriteLine("touch: needs X Y (screen pixels)");
				return;
			}
			EventSystem.selected = null;
			Input.FieldTouch(true, new Vector2(x, y));
		}

		// slide PATH V: the player moves the active, interactable Slider at PATH to V.
		static void Slide(string arg)
		{
			int space = arg.LastIndexOf(' ');
			if (space < 0 || !float.TryParse(arg.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float v))
			{
				Console.WriteLine("slide: needs PATH V");
				return;
			}
			string path = arg.Substring(0, space);
			GameObject go = Find(path);
			if (go == null) return;
			Slider slider = go.GetComponent<Slider>();
			if (slider != null && slider.IsActive() && slider.interactable) slider.value = v;
			else Console.WriteLine("slide: " + path + (slider != null ? " is not interactable" : " has no Slider"));
		}

		static void Gui(string label)
		{
			if (GUI.lastFrame.Exists(d => d.Value == "GUI.Button \"" + label + "\"")) GUI.pendingClick = label;
			else Console.WriteLine("gui: no IMGUI button \"" + label + "\" was drawn");
		}

		// A UI object's screen point is its world position (RectTransformUtility uses the same).
		static Vector2 ScreenPoint(GameObject go) { return go.transform.position; }

		// To every enabled handler on the object, as Unity's event system does; false when there is none.
		static bool Send<T>(GameObject go, Action<T> call)
		{
			bool any = false;
			foreach (T h in go.GetComponents<T>())
			{
				if (h is Behaviour b && !b.isActiveAndEnabled) continue;
				call(h);
				any = true;
			}
			return any;
		}

		static partial void Describe(Component c, List<string> parts)
		{
			if (c is Text text) parts.Add("\"" + text.text + "\"");
			else if (c is Button button) parts.Add(!button.enabled ? "disabled" : button.interactable ? "interactable" : "not interactable");
			else if (c is Image image)
				parts.Add((image.sprite != null ? "sprite \"" + image.sprite.name + "\" " : "") + "fill " + image.fillAmount.ToString("0.###", CultureInfo.InvariantCulture));
			else if (c is Camera camera) parts.Add("at " + camera.transform.position);
			else if (c is AudioSource audio && audio.isPlaying) parts.Add("playing \"" + audio.clip.name + "\"");
			if (c is Graphic g && !g.enabled) parts.Add("off");
			foreach (KeyValuePair<Type, string> d in GUI.lastFrame)
				if (d.Key != null && d.Key.IsInstanceOfType(c)) parts.Add(d.Value);
		}
	}
}

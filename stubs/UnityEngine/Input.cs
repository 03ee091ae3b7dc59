// Stand-in for UnityEngine (Unity engine): Input. Keys, the pointer and one finger come from the host's commands
// (UnityEngine.StandIn HostUI.cs); Down/Up edges last one frame. A touch also drives mouse button 0, as in Unity;
// buttons 1 and 2 are the held keys Mouse1 and Mouse2.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		const int FieldFinger = 0;

		// Set by the host commands between frames.
		internal static readonly HashSet<string> keysHeld = new HashSet<string>();
		static readonly HashSet<string> keysPressed = new HashSet<string>(), keysReleased = new HashSet<string>();
		static bool mouseHeld, mousePressed, mouseReleased;
		internal static Vector2 pointer;
		static bool touchHeld, touchBegan;
		static Vector2 touchPos;

		// What this frame reports.
		static HashSet<string> keysDown = new HashSet<string>(), keysUp = new HashSet<string>();
		static bool mouseDown, mouseUp;
		static readonly List<Touch> touches = new List<Touch>();

		public static Vector3 mousePosition { get { return pointer; } }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }

		public static bool GetKey(KeyCode key) { return keysHeld.Contains(Name(key)); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(Name(key)); }
		public static bool GetKeyDown(string name) { return keysDown.Contains(name.ToLowerInvariant()); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(Name(key)); }

		public static bool GetMouseButton(int button) { return button == 0 ? mouseHeld : keysHeld.Contains("mouse" + button); }
		public static bool GetMouseButtonDown(int button) { return button == 0 ? mouseDown : keysDown.Contains("mouse" + button); }
		public static bool GetMouseButtonUp(int button) { return button == 0 ? mouseUp : keysUp.Contains("mouse" + button); }

		static string Name(KeyCode key) { return key.ToString().ToLowerInvariant(); }

		internal static void Key(string name, bool down)
		{
			name = name.ToLowerInvariant();
			if (down ? keysHeld.Add(name) : keysHeld.Remove(name)) (down ? keysPressed : keysReleased).Add(name);
		}

		internal static void Mouse(bool down, Vector2 position)
		{
			pointer = position;
			if (mouseHeld == down) return;
			mouseHeld = down;
			if (down) mousePressed = true;
			else mouseReleased = true;
		}

		// A finger on the field at a screen point; it moves when touched again.
		internal static void FieldTouch(bool down, Vector2 position)
		{
			if (down && !touchHeld && !(touches.Count > 0 && touches[0].phase != TouchPhase.Ended)) touchBegan = true;
			touchHeld = down;
			if (down) touchPos = position;
			Mouse(down, down ? position : pointer);
		}

		internal static bool IsFieldTouch(int fingerId) { return fingerId == FieldFinger; }

		// Runner's FrameStart: what happened since the last frame becomes this frame's edges and touch phase.
		internal static void NextFrame()
		{
			keysDown = new HashSet<string>(keysPressed);
			keysUp = new HashSet<string>(keysReleased);
			keysPressed.Clear();
			keysReleased.Clear();
			mouseDown = mousePressed;
			mouseUp = mouseReleased;
			mousePressed = mouseReleased = false;

			Touch last = touches.Count > 0 ? touches[0] : new Touch();
			bool had = touches.Count > 0 && last.phase != TouchPhase.Ended;
			touches.Clear();
			TouchPhase phase;
			if (touchBegan) { phase = TouchPhase.Began; touchBegan = false; }
			else if (had && touchHeld) phase = last.position.x == touchPos.x && last.position.y == touchPos.y ? TouchPhase.Stationary : TouchPhase.Moved;
			else if (had) phase = TouchPhase.Ended;
			else return;
			touches.Add(new Touch { fingerId = FieldFinger, position = phase == TouchPhase.Ended ? last.position : touchPos, phase = phase });
		}

		internal static void Reset()
		{
			keysHeld.Clear();
			keysPressed.Clear();
			keysReleased.Clear();
			keysDown.Clear();
			keysUp.Clear();
			touches.Clear();
			mouseHeld = mousePressed = mouseReleased = mouseDown = mouseUp = touchHeld = touchBegan = false;
			pointer = touchPos = Vector2.zero;
		}
	}
}

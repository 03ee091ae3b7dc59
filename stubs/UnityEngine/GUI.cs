// Stand-in for UnityEngine (Unity engine): GUI (IMGUI). Nothing is drawn: the labels and buttons of the last
// frame are recorded for the host's `show`, and a button returns true once when the host's `gui LABEL` taps it.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
	public class GUI
	{
		// What each OnGUI drew this frame: the type declaring that OnGUI, and GUI.Button "X" / GUI.Label "X".
		internal static readonly List<KeyValuePair<Type, string>> drawn = new List<KeyValuePair<Type, string>>();
		internal static readonly List<KeyValuePair<Type, string>> lastFrame = new List<KeyValuePair<Type, string>>();
		internal static string pendingClick;

		internal static bool inOnGUI;
		static GUISkin currentSkin;

		// As in Unity, the skin is only read or set inside OnGUI.
		public static GUISkin skin
		{
			get { CheckOnGUI(); return currentSkin; }
			set { CheckOnGUI(); currentSkin = value; }
		}

		static void CheckOnGUI()
		{
			if (!inOnGUI) throw new ArgumentException("You can only call GUI functions from inside OnGUI.");
		}

		public static bool Button(Rect position, string text)
		{
			Record("GUI.Button \"" + text + "\"");
			if (pendingClick != text) return false;
			pendingClick = null;
			return true;
		}

		public static void Label(Rect position, string text) { Record("GUI.Label \"" + text + "\""); }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			return scrollPosition;
		}

		public static void EndScrollView() { }

		static void Record(string what)
		{
			Type owner = null;
			foreach (StackFrame f in new StackTrace().GetFrames())
				if (f.GetMethod()?.Name == "OnGUI") { owner = f.GetMethod().DeclaringType; break; }
			drawn.Add(new KeyValuePair<Type, string>(owner, what));
		}

		// Runner's FrameEnd: this frame's drawing becomes the last frame's; an untaken click lapses.
		internal static void EndFrame()
		{
			lastFrame.Clear();
			lastFrame.AddRange(drawn);
			drawn.Clear();
			pendingClick = null;
		}

		internal static void Reset()
		{
			drawn.Clear();
			EndFrame();
		}
	}
}

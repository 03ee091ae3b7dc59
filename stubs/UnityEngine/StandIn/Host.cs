// Stand-in for the Unity player's user: the command interpreter of the console host (host/) and of the
// tests. engine-core has wait, scene, show and quit; engine-surface adds the UI and input commands through
// AddUICommands and the per-component text of `show` through Describe.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	public static partial class Host
	{
		static Dictionary<string, Action<string>> commands;

		static partial void AddUICommands(Dictionary<string, Action<string>> commands);
		static partial void Describe(Component c, List<string> parts);

		static Dictionary<string, Action<string>> Commands
		{
			get
			{
				if (commands != null) return commands;
				commands = new Dictionary<string, Action<string>>
				{
					["wait"] = Wait,
					["scene"] = arg => Console.WriteLine(SceneManager.GetActiveScene().name),
					["show"] = Show,
					["quit"] = arg => Runner.Quit(),
				};
				AddUICommands(commands);
				return commands;
			}
		}

		// Runs one command line; false once the game has quit. A command that can't be done says why.
		public static bool Execute(string line)
		{
			if (Runner.HasQuit) return false;
			line = line.Trim();
			if (line.Length == 0) return true;
			int space = line.IndexOf(' ');
			string name = space < 0 ? line : line.Substring(0, space);
			string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
			if (!Commands.TryGetValue(name, out Action<string> command))
				Console.WriteLine("unknown command: " + name);
			else
			{
				// As in Unity, an exception in game code is logged and the player goes on.
				try { command(arg); }
				catch (Exception e) { Runner.LogException(e); }
			}
			return !Runner.HasQuit;
		}

		static void Wait(string arg)
		{
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0f)
			{
				Console.WriteLine("wait: '" + arg + "' is not a number of seconds");
				return;
			}
			Runner.Run(seconds);
		}

		static void Show(string path)
		{
			if (path == "")
			{
				foreach (GameObject root in Runner.roots.ToArray()) Print(root, "");
				return;
			}
			GameObject go = Find(path);
			if (go != null) Print(go, "");
		}

		static void Print(GameObject go, string indent)
		{
			if (!go.activeSelf) return;
			List<string> parts = new List<string>();
			foreach (Component c in go.components.ToArray())
				if (!c.destroyed) Describe(c, parts);
			Console.WriteLine(indent + go.name + (parts.Count > 0 ? " " + string.Join(" ", parts) : ""));
			foreach (Transform child in go.transform.children.ToArray()) Print(child.gameObject, indent + "  ");
		}

		// PATH: names separated by '/' from a scene root, or the last name alone when it is unique among
		// active objects. Prints why when there is no such active object.
		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			GameObject found = Walk(Runner.roots.ToArray(), parts, 0);
			if (found != null) return found;
			if (parts.Length == 1)
			{
				string name = Nth(path, out int nth);
				List<GameObject> named = Runner.AllGameObjects().FindAll(g => g.name == name && g.activeInHierarchy);
				if (nth > 0) return nth <= named.Count ? named[nth - 1] : null;
				if (named.Count == 1) return named[0];
				if (named.Count > 1)
				{
					Console.WriteLine("'" + path + "' is not unique: " + named.Count + " active objects have that name");
					return null;
				}
			}
			Console.WriteLine("no active object at '" + path + "'");
			return null;
		}

		// A name may end in #N: the N-th active object of that name (among its siblings), for pooled copies
		// that all share one name.
		static string Nth(string part, out int nth)
		{
			int hash = part.LastIndexOf('#');
			if (hash > 0 && int.TryParse(part.Substring(hash + 1), out nth) && nth > 0) return part.Substring(0, hash);
			nth = 0;
			return part;
		}

		static GameObject Walk(IEnumerable<GameObject> level, string[] parts, int i)
		{
			string name = Nth(parts[i], out int nth);
			foreach (GameObject go in level)
			{
				if (!go.activeSelf || go.name != name || --nth > 0) continue;
				if (i == parts.Length - 1) return go;
				List<GameObject> children = new List<GameObject>();
				foreach (Transform child in go.transform.children.ToArray()) children.Add(child.gameObject);
				GameObject found = Walk(children, parts, i + 1);
				if (found != null || nth == 0) return found;
			}
			return null;
		}

		// tap's last resort: OnMouseDown on the object's scripts. False when none has it.
		public static bool TapMouseDown(GameObject go)
		{
			bool any = false;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) any |= Runner.SendMessageTo(c, "OnMouseDown");
			return any;
		}
	}
}

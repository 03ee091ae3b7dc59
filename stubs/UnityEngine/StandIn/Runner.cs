// Stand-in for the Unity engine's player loop: the world of live objects, lifecycle messages, the frame
// loop (one frame = 1/60 s), invokes, coroutines, destroys and the scene registry. engine-surface
// implements the partial hooks (input, physics, IMGUI) in its own part of this class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine.StandIn
{
	public static partial class Runner
	{
		sealed class InvokeEntry
		{
			public MonoBehaviour owner;
			public string method;
			public double time;
			public float repeat;
		}

		sealed class SceneEntry
		{
			public string name;
			public int index;
			public Action build;
		}

		internal static int makingTemplates;            // > 0 while prefab templates or copies are being built
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<Component> updaters = new List<Component>();
		static readonly List<Component> lateUpdaters = new List<Component>();
		static readonly List<Component> guiUpdaters = new List<Component>();
		static readonly List<Component> startQueue = new List<Component>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		static readonly List<Action> pendingLoads = new List<Action>();
		static readonly Dictionary<string, SceneEntry> scenes = new Dictionary<string, SceneEntry>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int suspendActivation;
		static bool inFrame;
		static bool quit;
		static bool loadedBefore;   // OnLevelWasLoaded is not sent for the first scene of a run
		static Scene activeScene;
		internal static double time, unscaledTime;

		static partial void FrameStart();
		static partial void PhysicsStep();
		static partial void FrameEnd();
		static partial void OnReset();

		public static bool HasQuit { get { return quit; } }
		internal static Scene ActiveScene { get { return activeScene; } }
		internal static int SceneCount { get { return scenes.Count; } }

		// A fresh, empty world. Objects of the old one read as destroyed (== null); registered scenes stay.
		public static void Reset()
		{
			foreach (GameObject go in AllGameObjects()) MarkDestroyed(go);
			roots.Clear();
			updaters.Clear();
			lateUpdaters.Clear();
			guiUpdaters.Clear();
			startQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingDestroys.Clear();
			pendingLoads.Clear();
			suspendActivation = makingTemplates = 0;
			inFrame = quit = loadedBefore = false;
			activeScene = default(Scene);
			time = unscaledTime = 0;
			Time.Reset();
			PlayerPrefs.ClearCache();
			AssetStore.Clear();
			OnReset();
		}

		internal static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.tr.children) MarkDestroyed(child.go);
		}

		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			scenes[name] = new SceneEntry { name = name, index = buildIndex, build = build };
		}

		// ---- frames ----

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds * 60.0);
			if (frames == 0 && seconds > 0f) frames = 1;
			for (int i = 0; i < frames && !quit; i++) Step();
		}

		public static void Step()
		{
			if (quit) return;
			inFrame = true;
			unscaledTime += Time.Frame;
			time += Time.Frame * Time.timeScale;
			Time.Advance();
			FrameStart();
			RunStarts();
			PhysicsStep();
			CallAll(updaters, "Update");
			RunInvokes();
			RunCoroutines(false);
			RunStarts();
			CallAll(lateUpdaters, "LateUpdate");
			GUI.inOnGUI = true;
			// OnGUI runs once per frame here. Unity calls it at least twice a frame, once for the
			// Layout event and once for Repaint, and again for each input event.
			CallAll(guiUpdaters, "OnGUI");
			GUI.inOnGUI = false;
			FrameEnd();
			RunCoroutines(true);
			RunDestroys();
			inFrame = false;
			while (pendingLoads.Count > 0)
			{
				Action load = pendingLoads[0];
				pendingLoads.RemoveAt(0);
				load();
			}
		}

		static void CallAll(List<Component> list, string method)
		{
			foreach (Component c in list.ToArray())
				if (!c.destroyed && c.startDone && c.enableDone) Call(c, method);
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				Component[] batch = startQueue.ToArray();
				startQueue.Clear();
				foreach (Component c in batch)
				{
					if (c.destroyed || c.startDone || !c.enableDone) continue;
					c.startDone = true;
					if (Call(c, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine, null);
				}
			}
		}

		// ---- the world and lifecycle ----

		internal static void AddRoot(GameObject go) { if (!roots.Contains(go)) roots.Add(go); }
		internal static void RemoveRoot(GameObject go) { roots.Remove(go); }

		internal static void MoveRoot(GameObject go, int index)
		{
			roots.Remove(go);
			roots.Insert(Math.Max(0, Math.Min(index, roots.Count)), go);
		}

		// Every object of the world (not templates), depth first from the roots, inactive ones too.
		public static List<GameObject> AllGameObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) AddTree(root, all);
			return all;
		}

		static void AddTree(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.tr.children) AddTree(child.go, all);
		}

		internal static void ComponentAdded(Component c)
		{
			if (c.go.template) return;
			Register(c);
			Refresh(c);
		}

		internal static void Register(Component c)
		{
			Type t = c.GetType();
			if (FindMethod(t, "Update", 0) != null) AddInOrder(updaters, c);
			if (FindMethod(t, "LateUpdate", 0) != null) AddInOrder(lateUpdaters, c);
			if (FindMethod(t, "OnGUI", 0) != null) AddInOrder(guiUpdaters, c);
		}

		// The project's Script Execution Order, by script name (the host sets it); the rest (0) in the
		// order they were added.
		public static readonly Dictionary<string, int> ExecutionOrder = new Dictionary<string, int>();

		// The project's Tags and Layers: Unity's built-in layer names; the host adds the project's.
		public static readonly string[] LayerNames = {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		static int Order(Component c) { return ExecutionOrder.TryGetValue(c.GetType().Name, out int order) ? order : 0; }

		static void AddInOrder(List<Component> list, Component c)
		{
			int i = list.Count;
			while (i > 0 && Order(list[i - 1]) > Order(c)) i--;
			list.Insert(i, c);
		}

		// Brings the object and what is under it in line with its active state: Awake (once) and
		// OnEnable when it becomes active in the hierarchy, OnDisable when it stops being so.
		internal static void Refresh(GameObject go)
		{
			if (go.template || go.destroyed || suspendActivation > 0) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray()) Sync(c, active);
			foreach (Transform child in go.tr.children.ToArray()) Refresh(child.go);
		}

		internal static void Refresh(Component c)
		{
			if (c.go.template || c.destroyed || suspendActivation > 0) return;
			Sync(c, c.go.activeInHierarchy);
		}

		static void Sync(Component c, bool active)
		{
			if (c.destroyed) return;
			if (active)
			{
				if (!c.awake)
				{
					c.awake = true;
					Call(c, "Awake");
					if (c.destroyed || !c.go.activeInHierarchy) return;
				}
				bool enabled = !(c is Behaviour b) || b.enabled;
				if (enabled && !c.enableDone)
				{
					c.enableDone = true;
					Call(c, "OnEnable");
					if (!c.startDone && !startQueue.Contains(c)) startQueue.Add(c);
				}
				else if (!enabled && c.enableDone)
				{
					c.enableDone = false;
					Call(c, "OnDisable");
				}
				return;
			}
			if (c.enableDone)
			{
				c.enableDone = false;
				Call(c, "OnDisable");
			}
			// Coroutines and invokes stop when the object is deactivated.
			if (c is MonoBehaviour m)
			{
				StopCoroutines(m, co => true);
				CancelInvoke(m, null);
			}
		}

		// ---- destroy ----

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			pendingDestroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
		}

		static void RunDestroys()
		{
			KeyValuePair<Object, double>[] batch = pendingDestroys.ToArray();
			pendingDestroys.Clear();
			foreach (var p in batch)
			{
				if (p.Value <= time) DestroyNow(p.Key);
				else pendingDestroys.Add(p);
			}
			updaters.RemoveAll(c => c.destroyed);
			lateUpdaters.RemoveAll(c => c.destroyed);
			guiUpdaters.RemoveAll(c => c.destroyed);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				Disable(go);
				DestroyTree(go);
				if (go.tr.parentT != null) go.tr.parentT.children.Remove(go.tr);
				else roots.Remove(go);
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not allowed.");
			else if (obj is Component c)
			{
				if (c.enableDone) { c.enableDone = false; Call(c, "OnDisable"); }
				if (c is MonoBehaviour m) { StopCoroutines(m, co => true); CancelInvoke(m, null); }
				if (c.awake) Call(c, "OnDestroy");
				c.destroyed = true;
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (c.enableDone) { c.enableDone = false; Call(c, "OnDisable"); }
				if (c is MonoBehaviour m) { StopCoroutines(m, co => true); CancelInvoke(m, null); }
			}
			foreach (Transform child in go.tr.children.ToArray()) Disable(child.go);
		}

		static void DestroyTree(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components.ToArray())
			{
				if (c.awake && !go.template) Call(c, "OnDestroy");
				c.destroyed = true;
			}
			foreach (Transform child in go.tr.children.ToArray()) DestroyTree(child.go);
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int argCount)
		{
			var key = (type, name, argCount);
			if (methods.TryGetValue(key, out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition) { found = m; break; }
			methods[key] = found;
			return found;
		}

		static object Call(Object target, string method, params object[] args)
		{
			MethodInfo m = FindMethod(target.GetType(), method, args.Length);
			return m == null ? null : Invoke(m, target, args);
		}

		static object Invoke(MethodInfo m, Object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		/// <summary>
		/// Writes the exception to the console only. Unity's Debug.LogException also reaches the
		/// player log and any Application.logMessageReceived handlers.
		/// </summary>
		internal static void LogException(Exception e) { Console.WriteLine(e); }

		// Calls a message method by name (private ones too), as Unity does for OnTriggerEnter2D, OnMouseDown, ...
		// A method without the parameter is taken too. False when the object has no such method.
		public static bool SendMessageTo(Object c, string method, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), method, args.Length);
			if (m == null && args.Length > 0) { m = FindMethod(c.GetType(), method, 0); args = new object[0]; }
			if (m == null) return false;
			Invoke(m, c, args);
			return true;
		}

		internal static object CallByName(MonoBehaviour owner, string method, object[] args)
		{
			MethodInfo m = FindMethod(owner.GetType(), method, args.Length);
			if (m == null)
			{
				Debug.LogError("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
				return null;
			}
			return Invoke(m, owner, args);
		}

		// ---- invokes ----

		internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add(new InvokeEntry { owner = owner, method = method, time = time + delay, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));
		}

		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return invokes.Exists(e => e.owner == (object)owner && (method == null || e.method == method));
		}

		// Invokes go by game time; they are dropped when their object is inactive or destroyed.
		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e)) continue;
				if (e.owner.destroyed || !e.owner.go.activeInHierarchy) { invokes.Remove(e); continue; }
				if (e.time > time) continue;
				if (e.repeat < 0f) invokes.Remove(e);
				else e.time += e.repeat;
				CallByName(e.owner, e.method, new object[0]);
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if (owner.go.template || !owner.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, root = routine, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)owner && which(co)) co.done = true;
		}

		// Runs the coroutine to its next yield. A yielded enumerator runs nested at once, as in Unity.
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				if (co.stack.Count == 0) { co.done = true; return; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.waiting = y;
				co.resumeFrame = y is WaitForEndOfFrame ? Time.frameCount : Time.frameCount + 1;
				if (y is WaitForSeconds w) co.resumeTime = time + w.seconds;
				return;
			}
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed) { co.done = true; continue; }
				if ((co.waiting is WaitForEndOfFrame) != endOfFrame || Time.frameCount < co.resumeFrame) continue;
				bool ready = co.waiting is WaitForSeconds ? time >= co.resumeTime
					: co.waiting is Coroutine other ? other.done
					: !(co.waiting is AsyncOperation op) || op.isDone;
				if (ready) Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// ---- scenes ----

		internal static AsyncOperation LoadScene(string name, int index, bool additive)
		{
			SceneEntry entry = null;
			foreach (SceneEntry s in scenes.Values)
				if (name != null ? s.name == name : s.index == index) entry = s;
			if (entry == null)
			{
				Debug.LogError("Scene '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			Action load = () => { DoLoad(entry, additive); op.Finish(); };
			// A load asked for during a frame runs after that frame's destroys, and one asked for
			// between frames runs at once. In Unity, LoadScene takes effect in the next frame and
			// LoadSceneAsync completes over one or more frames.
			if (inFrame) pendingLoads.Add(load);
			else load();
			return op;
		}

		// Destroys the roots not kept by DontDestroyOnLoad, builds the scene, wakes it up, then (from the
		// second load on) calls OnLevelWasLoaded(index) on every live script.
		static void DoLoad(SceneEntry entry, bool additive)
		{
			if (!additive)
				foreach (GameObject root in roots.ToArray())
					if (!root.keepOnLoad) DestroyNow(root);
			activeScene = new Scene(entry.name, entry.index);
			Time.levelLoadTime = Time.time;
			HashSet<GameObject> before = new HashSet<GameObject>(roots);
			suspendActivation++;
			try { entry.build(); }
			finally { suspendActivation--; }
			foreach (GameObject root in roots.ToArray())
			{
				if (before.Contains(root)) continue;
				foreach (GameObject go in TreeOf(root))
					foreach (Component c in go.components) Serialization.FillNulls(c);
				Refresh(root);
			}
			if (!loadedBefore) { loadedBefore = true; return; }
			foreach (GameObject go in AllGameObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (!c.destroyed && c is MonoBehaviour) SendMessageTo(c, "OnLevelWasLoaded", entry.index);
		}

		internal static List<GameObject> TreeOf(GameObject root)
		{
			List<GameObject> all = new List<GameObject>();
			AddTree(root, all);
			return all;
		}

		// ---- quit ----

		internal static void Quit()
		{
			if (quit) return;
			foreach (GameObject go in AllGameObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && c.awake && !c.destroyed) SendMessageTo(c, "OnApplicationPause", true);
			foreach (GameObject go in AllGameObjects())
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour && c.awake && !c.destroyed) SendMessageTo(c, "OnApplicationQuit");
			// Quit ends after OnApplicationQuit and sends neither OnDisable nor OnDestroy. Unity
			// goes on to disable and destroy every object on quit, sending both.
			quit = true;
		}

		// ---- types by name ----

		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		static bool gameLoaded;

		// A type by its full name ("A.B" or "A+B" for nested), across the loaded assemblies and the game's.
		public static Type FindType(string name)
		{
			if (types.TryGetValue(name, out Type found)) return found;
			if (!gameLoaded)
			{
				gameLoaded = true;
				try { Assembly.Load("Assembly-CSharp"); } catch (System.IO.IOException) { }
			}
			for (string n = name; found == null; )
			{
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
					if ((found = a.GetType(n)) != null) break;
				int dot = n.LastIndexOf('.');
				if (found != null || dot < 0) break;
				n = n.Substring(0, dot) + "+" + n.Substring(dot + 1);
			}
			types[name] = found;
			return found;
		}
	}
}

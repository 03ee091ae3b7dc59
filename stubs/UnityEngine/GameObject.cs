// Stand-in for UnityEngine (Unity engine): GameObject.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool template;     // a prefab asset (or a copy being made): outside the world, no lifecycle calls
		internal bool keepOnLoad;   // DontDestroyOnLoad
		internal Transform tr;
		bool active = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			template = Runner.makingTemplates > 0;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			if (!template) Runner.AddRoot(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }

		public string tag { get; set; } = "Untagged";
		/// <summary>
		/// Any int is accepted here, while Unity only takes layers 0 to 31 and reports an error
		/// otherwise.
		/// </summary>
		public int layer { get; set; }

		/// <summary>
		/// This is a plain string comparison, so a tag the project does not define gives false
		/// here, where Unity reports an error.
		/// </summary>
		public bool CompareTag(string tag) { return this.tag == tag; }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && (tr.parent == null || tr.parent.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			Runner.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return tr;
			if (type == typeof(RectTransform)) return tr as RectTransform ?? Transform.MakeRect(this);
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && GetComponent(t) == null) AddComponent(t);
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				if (t.IsDefined(typeof(DisallowMultipleComponent), false) && GetComponent(t) != null)
				{
					Debug.LogError("Can't add component '" + type.Name + "' to " + name + " because such a component is already added to the game object!");
					return null;
				}
			}
			Component c = Attach(type);
			Runner.ComponentAdded(c);
			return c;
		}

		// The engine wires gameObject before the script's constructor runs.
		internal Component Attach(Type type)
		{
			Component c = (Component)RuntimeHelpers.GetUninitializedObject(type);
			c.go = this;
			components.Add(c);
			ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			try { ctor.Invoke(c, null); }
			catch (TargetInvocationException e) { Runner.LogException(e.InnerException); }
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				if (!c.destroyed && c.GetType().Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>() { return Cast<T>(GetComponents(typeof(T))); }

		public Component[] GetComponents(Type type)
		{
			List<Component> found = new List<Component>();
			Collect(type, found, true, true);
			return found.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }

		public Component GetComponentInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, found, includeInactive, false, true);
			return found.Count > 0 ? found[0] : null;
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return Cast<T>(GetComponentsInChildren(typeof(T), includeInactive)); }

		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			List<Component> found = new List<Component>();
			Collect(type, found, includeInactive, false);
			return found.ToArray();
		}

		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }

		public Component GetComponentInParent(Type type)
		{
			for (Transform t = tr; t != null; t = t.parent)
			{
				if (!t.go.activeInHierarchy) continue;
				Component c = t.go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

		public T[] GetComponentsInParent<T>(bool includeInactive)
		{
			List<Component> found = new List<Component>();
			for (Transform t = tr; t != null; t = t.parent)
				if (includeInactive || t.go.activeInHierarchy) t.go.Collect(typeof(T), found, true, true);
			return Cast<T>(found.ToArray());
		}

		// Depth first, this object first. Inactive objects (and what is under them) count only with includeInactive.
		internal bool Collect(Type type, List<Component> found, bool includeInactive, bool selfOnly, bool firstOnly = false)
		{
			if (!includeInactive && !activeInHierarchy) return false;
			foreach (Component c in components)
			{
				if (c.destroyed || !type.IsInstanceOfType(c)) continue;
				found.Add(c);
				if (firstOnly) return true;
			}
			if (selfOnly) return false;
			foreach (Transform child in tr.children.ToArray())
				if (child.go.Collect(type, found, includeInactive, false, firstOnly)) return true;
			return false;
		}

		static T[] Cast<T>(Component[] all)
		{
			T[] result = new T[all.Length];
			for (int i = 0; i < all.Length; i++) result[i] = (T)(object)all[i];
			return result;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= value == null ? Runner.SendMessageTo(c, methodName) : Runner.SendMessageTo(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		// Active objects of the world only. A name with '/' is a path ("/a/b" from a root).
		public static GameObject Find(string name)
		{
			string[] parts = name.TrimStart('/').Split('/');
			foreach (GameObject go in Runner.AllGameObjects())
			{
				if (!go.activeInHierarchy || go.name != parts[0]) continue;
				if (name.StartsWith("/") && go.tr.parent != null) continue;
				Transform t = go.tr;
				for (int i = 1; i < parts.Length && t != null; i++)
				{
					t = t.Find(parts[i]);
					if (t != null && !t.go.activeInHierarchy) t = null;
				}
				if (t != null) return t.go;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		/// <summary>
		/// An undefined tag gives an empty array here, while Unity throws a UnityException.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Runner.AllGameObjects())
				if (go.activeInHierarchy && go.tag == tag) found.Add(go);
			return found.ToArray();
		}
	}
}

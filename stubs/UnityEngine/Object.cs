// Stand-in for UnityEngine (Unity engine): Object, the base of everything the engine owns.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		/// <summary>
		/// Still readable and writable after Destroy here, where Unity throws a
		/// MissingReferenceException for a destroyed object.
		/// </summary>
		public virtual string name { get { return objectName; } set { objectName = value; } }

		public HideFlags hideFlags { get; set; }

		public override bool Equals(object other)
		{
			Object o = other as Object;
			if ((object)o == null && other != null) return false;
			return Same(this, o);
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Unity's "fake null": a destroyed object equals null.
		static bool Same(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed;
			bool bNull = (object)b == null || b.destroyed;
			if (aNull || bNull) return aNull && bNull && ((object)a == null || (object)b == null || ReferenceEquals(a, b));
			return ReferenceEquals(a, b);
		}

		public static bool operator ==(Object a, Object b) { return Same(a, b); }
		public static bool operator !=(Object a, Object b) { return !Same(a, b); }
		public static implicit operator bool(Object o) { return !Same(o, null); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) Runner.ScheduleDestroy(obj, t); }
		public static void DestroyImmediate(Object obj) { if ((object)obj != null) Runner.DestroyNow(obj); }
		/// <summary>
		/// allowDestroyingAssets is ignored and any object is destroyed, while Unity refuses to
		/// destroy assets unless it is true.
		/// </summary>
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { DestroyImmediate(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			// Any object is marked, child or root, while Unity only keeps root objects and warns
			// for others.
			if ((object)go != null) go.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Cloner.Instantiate(original, null, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Instantiate(original, parent, false, default(Vector3), default(Quaternion)); }
		public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace)
		{
			Object copy = Cloner.Instantiate(original, parent, false, default(Vector3), default(Quaternion));
			if (instantiateInWorldSpace)
			{
				Transform src = Cloner.TransformOf(original), dst = Cloner.TransformOf(copy);
				dst.position = src.position;
				dst.rotation = src.rotation;
			}
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Cloner.Instantiate(original, null, true, position, rotation); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) { return Cloner.Instantiate(original, parent, true, position, rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Instantiate((Object)original, parent); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return (T)Instantiate((Object)original, parent, worldPositionStays); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Instantiate((Object)original, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Instantiate((Object)original, position, rotation, parent); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o); }

		// Active objects of the world only (not prefab templates), as in Unity.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in Runner.AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components)
					if (!c.destroyed && type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}
}

// Stand-in for the Unity engine's Object.Instantiate: deep-copies a GameObject tree with its components'
// fields, remapping references inside the tree to the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.StandIn
{
	internal static class Cloner
	{
		internal static Transform TransformOf(Object o) { return (o as GameObject)?.transform ?? ((Component)o).transform; }

		internal static Object Instantiate(Object original, Transform parent, bool placed, Vector3 position, Quaternion rotation)
		{
			if (!(original is GameObject) && !(original is Component)) return CopyAsset(original);
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy;
			Runner.makingTemplates++;
			try
			{
				copy = CopyNode(src, null, map);
				foreach (KeyValuePair<object, object> p in map)
					if (p.Key is Component c && (!(c is Transform) || c is RectTransform)) CopyFields(c, (Component)p.Value, map);
			}
			finally { Runner.makingTemplates--; }
			copy.name = src.name + "(Clone)";
			List<GameObject> tree = Runner.TreeOf(copy);
			foreach (GameObject go in tree)
			{
				go.template = false;
				foreach (Component c in go.components)
				{
					Serialization.FillNulls(c);
					Runner.Register(c);
				}
			}
			Transform t = copy.transform;
			if (parent != null) { t.parentT = parent; parent.children.Add(t); }
			else Runner.AddRoot(copy);
			if (placed) { t.position = position; t.rotation = rotation; }
			Runner.Refresh(copy);
			return (Object)map[original];
		}

		static GameObject CopyNode(GameObject s, Transform parentCopy, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(s.name);
			if (s.transform is RectTransform) Transform.MakeRect(g);
			map[s] = g;
			map[s.transform] = g.transform;
			g.tag = s.tag;
			g.layer = s.layer;
			g.SetActive(s.activeSelf);
			g.transform.localPosition = s.transform.localPosition;
			g.transform.localRotation = s.transform.localRotation;
			g.transform.localScale = s.transform.localScale;
			if (parentCopy != null) { g.tr.parentT = parentCopy; parentCopy.children.Add(g.tr); }
			foreach (Component c in s.components)
				if (!(c is Transform) && !c.destroyed) map[c] = g.Attach(c.GetType());
			foreach (Transform child in s.transform.children) CopyNode(child.gameObject, g.transform, map);
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Serialization.Fields(src.GetType()))
				if (Copyable(f)) f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
			if (src is Behaviour b) ((Behaviour)dst).enabled = b.enabled;
		}

		static Object CopyAsset(Object original)
		{
			Object copy = (Object)Serialization.New(original.GetType());
			CopyFields(original, copy, new Dictionary<object, object>());
			copy.name = original.name + "(Clone)";
			return copy;
		}

		// What Instantiate copies: values, engine objects, arrays and lists of those, [Serializable]
		// classes; not delegates, dictionaries or other runtime-only state, nor [NonSerialized] fields.
		static bool Copyable(FieldInfo f)
		{
			return !f.IsStatic && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute), false) && CopyableType(f.FieldType);
		}

		static bool CopyableType(Type t)
		{
			// Any struct counts as copyable here, whether or not it is [Serializable]. Unity
			// copies only primitives, enums, its own structs and [Serializable] structs, and
			// leaves other struct fields at their defaults in the clone.
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || Serialization.IsPlainClass(t)) return true;
			Type et = Serialization.ElementType(t);
			// The recursion also accepts arrays and lists whose elements are themselves arrays or
			// lists, such as List<int[]> or int[][]. Such fields are copied here, while Unity's
			// serializer does not handle nested collections and leaves them out of the clone.
			return et != null && (!t.IsArray || t.GetArrayRank() == 1) && CopyableType(et);
		}

		static object CopyValue(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null || v is string) return v;
			if (v is Object o) return map.TryGetValue(o, out object m) ? m : o;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || depth > 10) return v;
			if (t.IsValueType)
			{
				foreach (FieldInfo f in Serialization.Fields(t))
					if (!f.FieldType.IsPrimitive && Copyable(f)) f.SetValue(v, CopyValue(f.GetValue(v), map, depth + 1));
				return v;
			}
			if (v is Array a)
			{
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (Serialization.IsList(t))
			{
				IList n = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) n.Add(CopyValue(e, map, depth + 1));
				return n;
			}
			object copy = Serialization.New(t);
			CopyFields(v, copy, map);
			return copy;
		}
	}
}

// Stand-in for UnityEngine (Unity engine): Transform (hierarchy and local/world placement).
using System.Collections;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPos = new Vector3(0f, 0f, 0f);
		Quaternion localRot = Quaternion.identity;
		Vector3 localScl = new Vector3(1f, 1f, 1f);

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localRot.eulerAngles; } set { localRot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRot : parentT.rotation * localRot; }
			set { localRot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale { get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); } }

		public Vector3 right { get { return rotation * new Vector3(1f, 0f, 0f); } }
		public Vector3 up { get { return rotation * new Vector3(0f, 1f, 0f); } }
		public Vector3 forward { get { return rotation * new Vector3(0f, 0f, 1f); } }

		// World = each parent's translation, rotation and scale applied in turn.
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPos + localRot * Vector3.Scale(localScl, p);
			return parentT == null ? q : parentT.TransformPoint(q);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = parentT == null ? p : parentT.InverseTransformPoint(p);
			return Divide(Quaternion.Inverse(localRot) * (q - localPos), localScl);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}

		public void Translate(Vector3 translation) { Translate(translation, Space.Self); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z), Space.Self); }
		public void Translate(float x, float y, float z, Space relativeTo) { Translate(new Vector3(x, y, z), relativeTo); }

		public void Translate(Vector3 translation, Space relativeTo)
		{
			position = position + (relativeTo == Space.World ? translation : TransformDirection(translation));
		}

		public void Rotate(Vector3 eulers) { Rotate(eulers, Space.Self); }
		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 eulers, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) localRot = localRot * q;
			else rotation = q * rotation;
		}

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		public Transform root { get { return parentT == null ? this : parentT.root; } }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			if (parentT != null) parentT.children.Remove(this);
			else Runner.RemoveRoot(go);
			parentT = p;
			if (p != null) p.children.Add(this);
			else if (!go.template) Runner.AddRoot(go);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				localScl = p == null ? ws : Divide(ws, p.lossyScale);
			}
			Runner.Refresh(go);
		}

		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t != null; t = t.parentT) if (t == p) return true;
			return false;
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		// Children by name, inactive ones too; "a/b" goes down a level per part.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.go.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string n) { return Find(n); }

		List<Transform> Siblings { get { return parentT != null ? parentT.children : Runner.roots.ConvertAll(g => g.tr); } }

		public int GetSiblingIndex() { return Siblings.IndexOf(this); }

		public void SetSiblingIndex(int index)
		{
			if (parentT == null) { Runner.MoveRoot(go, index); return; }
			parentT.children.Remove(this);
			parentT.children.Insert(System.Math.Max(0, System.Math.Min(index, parentT.children.Count)), this);
		}

		public void SetAsFirstSibling() { SetSiblingIndex(0); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public void DetachChildren()
		{
			foreach (Transform c in children.ToArray()) c.SetParent(null, true);
		}

		// Goes by index over the live list, as Unity's enumerator does.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++) yield return children[i];
		}

		// Turns this object's Transform into a RectTransform (UI objects carry one instead).
		internal static RectTransform MakeRect(GameObject g)
		{
			Transform old = g.tr;
			RectTransform rt = new RectTransform();
			rt.go = g;
			rt.localPos = old.localPos;
			rt.localRot = old.localRot;
			rt.localScl = old.localScl;
			rt.parentT = old.parentT;
			rt.children.AddRange(old.children);
			foreach (Transform c in rt.children) c.parentT = rt;
			if (old.parentT != null) old.parentT.children[old.parentT.children.IndexOf(old)] = rt;
			g.components[g.components.IndexOf(old)] = rt;
			g.tr = rt;
			old.destroyed = true;
			return rt;
		}
	}
}

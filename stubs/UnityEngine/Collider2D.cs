// Stand-in for UnityEngine (Unity engine): Collider2D, an axis-aligned shape placed by its transform.
namespace UnityEngine
{
	public abstract class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;

		// The Rigidbody2D on this object or the nearest parent.
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }

		// World centre and scale: the offset and size are scaled by the lossy scale and turned with the object.
		internal Vector2 WorldCenter(out Vector2 scale, out float angle)
		{
			Vector3 s = Vector3.one;
			for (Transform t = transform; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			scale = new Vector2(System.Math.Abs(s.x), System.Math.Abs(s.y));
			Quaternion rotation = transform.rotation;
			angle = rotation.eulerAngles.z;
			return (Vector2)(transform.position + rotation * new Vector3(offset.x * s.x, offset.y * s.y, 0f));
		}

		// The world shape: a box (half extents) or a circle (radius).
		internal abstract Physics2D.Shape WorldShape();
	}
}

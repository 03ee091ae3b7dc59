/*
 * One configurable ray: from Offset in the Transform's space (WorldPosition), along Direction
 * (GetDirection, in the Transform's rotation), over Length plus LookAhead, against LayerMask.
 * Disabled rays are skipped by the casting code.
 */
using UnityEngine;

namespace Stores
{
	[System.Serializable]
	public class BasicRaycast
	{
		public Transform Transform;
		public Vector2 Offset;
		public Vector2 Direction = new Vector2(0, -1);
		public float LookAhead;
		public bool Disabled;

		[SerializeField]
		protected float length;
		[SerializeField]
		protected int layerMask;

		public virtual float Length { get => length; set => length = value; }

		public virtual int LayerMask { get => layerMask; set => layerMask = value; }

		public Vector2 WorldPosition
		{
			get { return Transform.TransformPoint(Offset); }
		}

		public Vector2 GetDirection()
		{
			return Direction;
		}

		public virtual RaycastHit2D GetRaycastHit()
		{
			if (Disabled)
				return new RaycastHit2D();
			return Physics2D.Raycast(WorldPosition, Transform.rotation * GetDirection(), Length + LookAhead, LayerMask);
		}
	}
}

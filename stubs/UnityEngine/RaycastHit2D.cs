// Stand-in for UnityEngine (Unity engine): RaycastHit2D.
namespace UnityEngine
{
	public struct RaycastHit2D
	{
		internal float distance;

		public Collider2D collider { get; internal set; }
		public Vector2 point { get; set; }
	}
}

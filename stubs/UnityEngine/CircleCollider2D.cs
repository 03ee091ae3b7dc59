// Stand-in for UnityEngine (Unity engine): CircleCollider2D.
namespace UnityEngine
{
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override Physics2D.Shape WorldShape()
		{
			Vector2 scale;
			float angle;
			Vector2 c = WorldCenter(out scale, out angle);
			return Physics2D.Shape.Circle(c, radius * System.Math.Max(scale.x, scale.y));
		}
	}
}

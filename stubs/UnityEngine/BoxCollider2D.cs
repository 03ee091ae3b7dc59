// Stand-in for UnityEngine (Unity engine): BoxCollider2D.
namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's BoxCollider2D, there is no edgeRadius, so corners stay square.
	/// </summary>
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;

		internal override Physics2D.Shape WorldShape()
		{
			Vector2 scale;
			float angle;
			Vector2 c = WorldCenter(out scale, out angle);
			return Physics2D.Shape.Box(c, new Vector2(size.x * scale.x, size.y * scale.y), angle);
		}
	}
}

// Stand-in for UnityEngine (Unity engine): SpriteRenderer (data only).
namespace UnityEngine
{
	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
}

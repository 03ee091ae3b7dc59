// Stand-in for UnityEngine (Unity engine): Canvas (data only).
namespace UnityEngine
{
	[RequireComponent(typeof(RectTransform))]
	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode;
	}
}

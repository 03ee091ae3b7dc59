// Stand-in for UnityEngine.EventSystems (Unity engine): PointerEventData.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public Vector2 delta { get; set; }
	}
}

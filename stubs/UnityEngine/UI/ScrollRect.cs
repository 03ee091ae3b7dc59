// Stand-in for UnityEngine.UI (Unity engine): ScrollRect. A drag moves the content with the pointer along the
// directions it scrolls in; no inertia or elastic edges.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public RectTransform content;
		public bool horizontal = true;
		public bool vertical = true;

		public void OnBeginDrag(PointerEventData eventData) { }

		public void OnDrag(PointerEventData eventData)
		{
			Vector2 at = content.anchoredPosition;
			content.anchoredPosition = new Vector2(at.x + (horizontal ? eventData.delta.x : 0f), at.y + (vertical ? eventData.delta.y : 0f));
		}

		public void OnEndDrag(PointerEventData eventData) { }

		public void StopMovement() { }
	}
}

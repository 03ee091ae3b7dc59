// Stand-in for UnityEngine.UI (Unity engine): ScrollRect (data only; no dragging inertia).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;

		public void StopMovement() { }
	}
}

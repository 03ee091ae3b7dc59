// Stand-in for UnityEngine.UI (Unity engine): Graphic (data only, nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public abstract class Graphic : UIBehaviour
	{
		public Color color = Color.white;

		public RectTransform rectTransform { get { return transform as RectTransform; } }

		public virtual void SetNativeSize() { }
	}
}

// Stand-in for UnityEngine.UI (Unity engine): GridLayoutGroup (data only, no layout).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class GridLayoutGroup : UIBehaviour
	{
		public Vector2 cellSize = new Vector2(100f, 100f);
	}
}

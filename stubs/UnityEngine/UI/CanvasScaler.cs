// Stand-in for UnityEngine.UI (Unity engine): CanvasScaler (data only).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class CanvasScaler : UIBehaviour
	{
		public float matchWidthOrHeight;
	}
}

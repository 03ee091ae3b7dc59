// Stand-in for UnityEngine.EventSystems (Unity engine): EventSystem. The host's pointer commands drive it
// (UnityEngine.StandIn HostUI.cs).
namespace UnityEngine.EventSystems
{
	public class EventSystem : UIBehaviour
	{
		static EventSystem s_current;

		internal static GameObject selected;
		internal static bool pointerOverUI;     // a UI object is pressed (host `press`)

		public static EventSystem current { get { return s_current; } set { s_current = value; } }

		public GameObject currentSelectedGameObject { get { return selected; } }

		// Touches on the field (host `touch`) are never over UI.
		public bool IsPointerOverGameObject(int pointerId) { return pointerOverUI && !Input.IsFieldTouch(pointerId); }

		void OnEnable() { if (s_current == null) s_current = this; }
	}
}

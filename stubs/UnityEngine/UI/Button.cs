// Stand-in for UnityEngine.UI (Unity engine): Button. The host's `tap` invokes onClick.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Button : Selectable
	{
		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		[System.Serializable]
		public class ButtonClickedEvent : UnityEvent { }
	}
}

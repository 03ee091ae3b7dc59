// Stand-in for UnityEngine.UI (Unity engine): Selectable.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;

		// The editor sets the target graphic to the Image beside the selectable.
		public Image image
		{
			get { return targetGraphic != null ? targetGraphic as Image : GetComponent<Image>(); }
			set { targetGraphic = value; }
		}
	}
}

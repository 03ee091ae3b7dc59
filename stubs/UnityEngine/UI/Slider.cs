// Stand-in for UnityEngine.UI (Unity engine): Slider (data only).
namespace UnityEngine.UI
{
	public class Slider : Selectable
	{
		public float value;
	}
}

// Stand-in for UnityEngine.UI (Unity engine): Image (data only).
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}

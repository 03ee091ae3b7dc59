// Stand-in for UnityEngine.UI (Unity engine): Text (data only).
namespace UnityEngine.UI
{
	public class Text : Graphic
	{
		public string text = "";
		public Font font;
		public int fontSize = 14;
		public TextAnchor alignment;
	}
}

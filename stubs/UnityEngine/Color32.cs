// Stand-in for UnityEngine (Unity engine): Color32.
namespace UnityEngine
{
	public struct Color32
	{
		public byte r;
		public byte g;
		public byte b;
		public byte a;
	}
}

// Stand-in for UnityEngine (Unity engine): Screen, a 1280 x 720 screen.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}
}

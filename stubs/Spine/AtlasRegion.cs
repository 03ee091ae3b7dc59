// Stand-in for Spine (spine-csharp runtime): AtlasRegion, a rectangle of an atlas page. Data only.
namespace Spine
{
	public class AtlasRegion
	{
		public AtlasPage page;
		public int width;
		public int height;
		public int originalWidth;
		public int originalHeight;
		public bool rotate;
	}
}

// Stand-in for Spine (spine-csharp runtime): AtlasPage, one texture of an atlas. Data only. The wrap modes
// hold a Spine.TextureWrap, an enum declared in src/Spine, which this assembly cannot name.
namespace Spine
{
	public class AtlasPage
	{
		public string name;
		public int width;
		public int height;
		public System.Enum uWrap;
		public System.Enum vWrap;
		public object rendererObject;
	}
}

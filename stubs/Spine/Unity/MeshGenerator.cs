// Stand-in for Spine.Unity (spine-unity): MeshGenerator. Nothing is drawn; src only names the type.
namespace Spine.Unity
{
	public class MeshGenerator
	{
	}
}

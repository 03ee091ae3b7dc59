// Stand-in for UnityEngine (Unity engine): MeshRenderer (data only).
namespace UnityEngine
{
	public sealed class MeshRenderer : Renderer
	{
	}
}

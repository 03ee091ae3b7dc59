// Stand-in for UnityEngine (Unity engine): TrailRenderer (data only).
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
	}
}

// Stand-in for UnityEngine (Unity engine): ParticleSystemRenderer (data only).
namespace UnityEngine
{
	public sealed class ParticleSystemRenderer : Renderer
	{
	}
}

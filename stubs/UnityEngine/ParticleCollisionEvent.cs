// Stand-in for UnityEngine (Unity engine): ParticleCollisionEvent (src only declares arrays of it).
namespace UnityEngine
{
	public struct ParticleCollisionEvent
	{
	}
}

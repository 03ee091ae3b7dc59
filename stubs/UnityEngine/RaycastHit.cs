// Stand-in for UnityEngine (Unity engine): RaycastHit (3D; src only declares arrays of it).
namespace UnityEngine
{
	public struct RaycastHit
	{
	}
}

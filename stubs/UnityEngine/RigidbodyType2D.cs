// Stand-in for UnityEngine (Unity engine): RigidbodyType2D.
namespace UnityEngine
{
	public enum RigidbodyType2D
	{
		Dynamic = 0,
		Kinematic = 1,
		Static = 2,
	}
}

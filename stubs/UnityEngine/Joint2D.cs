// Stand-in for UnityEngine (Unity engine): Joint2D (settings only).
namespace UnityEngine
{
	public class Joint2D : Behaviour
	{
		public Rigidbody2D connectedBody;
	}
}

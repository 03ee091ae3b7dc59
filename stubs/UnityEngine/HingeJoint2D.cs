// Stand-in for UnityEngine (Unity engine): HingeJoint2D (settings only).
namespace UnityEngine
{
	public class HingeJoint2D : Joint2D
	{
		public bool useLimits;
		public JointAngleLimits2D limits;
	}
}

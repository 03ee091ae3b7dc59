// Stand-in for UnityEngine (Unity engine): JointAngleLimits2D.
namespace UnityEngine
{
	[System.Serializable]
	public struct JointAngleLimits2D
	{
		public float min;
		public float max;
	}
}

// Stand-in for UnityEngine (Unity engine): Keyframe, the keys of an AnimationCurve as prefab data.
namespace UnityEngine
{
	[System.Serializable]
	public struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;
	}
}

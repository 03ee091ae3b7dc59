// Stand-in for UnityEngine (Unity engine): AnimationClip (an asset holding its length).
namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		[SerializeField] float clipLength;

		public float length { get { return clipLength; } }
	}
}

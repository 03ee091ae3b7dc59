// Stand-in for Spine.Unity (spine-unity): SkeletonUtilityBone, ties a GameObject to a bone: in Follow mode the
// object follows the bone, in Override mode it drives the bone. Bones keep their setup pose here, so it only
// holds its bone name and mode.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonUtilityBone : MonoBehaviour
	{
		public enum Mode
		{
			Follow,
			Override
		}

		public string boneName;
		public Mode mode;
	}
}

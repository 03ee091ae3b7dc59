// Stand-in for Spine.Unity (spine-unity): BoneFollower, keeps its GameObject on a bone of skeletonRenderer
// (prefab fields "skeletonRenderer", "boneName"), moved there in LateUpdate.
using UnityEngine;

namespace Spine.Unity
{
	public class BoneFollower : MonoBehaviour
	{
		public SkeletonRenderer skeletonRenderer;
		public string boneName;

		public bool SetBone(string name)
		{
			if (skeletonRenderer.skeleton.FindBone(name) == null)
			{
				Debug.LogError("Bone not found: " + name);
				return false;
			}
			boneName = name;
			return true;
		}

		void LateUpdate()
		{
			Bone bone = skeletonRenderer == null || skeletonRenderer.skeleton == null ? null : skeletonRenderer.skeleton.FindBone(boneName);
			if (bone != null)
			{
				transform.position = bone.GetWorldPosition(skeletonRenderer.transform);
			}
		}
	}
}

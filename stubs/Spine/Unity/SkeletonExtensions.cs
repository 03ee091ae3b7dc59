// Stand-in for Spine.Unity (spine-unity): SkeletonExtensions, a bone's place in the Unity world.
using UnityEngine;

namespace Spine.Unity
{
	public static class SkeletonExtensions
	{
		// The bone's position through the skeleton's transform and its parents.
		public static Vector3 GetWorldPosition(this Bone bone, Transform spineGameObjectTransform)
		{
			Vector3 point = new Vector3(bone.worldX, bone.worldY, 0f);
			for (Transform t = spineGameObjectTransform; t != null; t = t.parent)
			{
				Vector3 scale = t.localScale;
				point = t.localPosition + t.localRotation * new Vector3(point.x * scale.x, point.y * scale.y, point.z * scale.z);
			}
			return point;
		}

		public static Quaternion GetQuaternion(this Bone bone)
		{
			return Quaternion.Euler(0f, 0f, bone.worldRotation);
		}
	}
}

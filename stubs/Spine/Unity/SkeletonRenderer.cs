// Stand-in for Spine.Unity (spine-unity): SkeletonRenderer, the component that holds a Skeleton made from its
// skeletonDataAsset, with initialSkinName as its skin. The skeleton is made in Awake (or when first asked
// for) and is not copied by Instantiate. Nothing is drawn.
using System;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonRenderer : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;
		public string initialSkinName;

		[NonSerialized]
		protected Skeleton madeSkeleton;

		public Skeleton skeleton
		{
			get
			{
				if (madeSkeleton == null)
				{
					Initialize();
				}
				return madeSkeleton;
			}
		}

		public Skeleton Skeleton
		{
			get { return skeleton; }
		}

		protected virtual void Awake()
		{
			if (madeSkeleton == null)
			{
				Initialize();
			}
		}

		protected virtual void Initialize()
		{
			if (skeletonDataAsset == null)
			{
				Debug.LogError("Missing SkeletonData asset on " + name);
				return;
			}
			madeSkeleton = new Skeleton(skeletonDataAsset.GetSkeletonData(false));
			if (!string.IsNullOrEmpty(initialSkinName))
			{
				madeSkeleton.SetSkin(initialSkinName);
			}
		}
	}
}

// Stand-in for Spine.Unity (spine-unity): SkeletonAnimation, a SkeletonRenderer that runs an AnimationState.
// Prefab fields: "skeletonDataAsset", "initialSkinName", "_animationName" (played from Awake), "loop",
// "timeScale". Setting AnimationName plays that animation on track 0 with the current loop flag, unless it
// is already the one on track 0; an empty name clears track 0. Update advances the state by Time.deltaTime * timeScale.
// CharacterIsPooled is this game's own addition; it is only set.
using System;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : SkeletonRenderer
	{
		public bool loop;
		public float timeScale = 1f;
		public bool CharacterIsPooled;

		[SerializeField]
		string _animationName;

		[NonSerialized]
		AnimationState madeState;

		public AnimationState state
		{
			get
			{
				if (madeState == null)
				{
					Initialize();
				}
				return madeState;
			}
		}

		public AnimationState AnimationState
		{
			get { return state; }
		}

		public string AnimationName
		{
			get
			{
				TrackEntry entry = state.GetCurrent(0);
				return entry == null ? null : entry.animation.name;
			}
			set
			{
				_animationName = value;
				TrackEntry entry = state.GetCurrent(0);
				if (string.IsNullOrEmpty(value))
				{
					state.ClearTrack(0);
				}
				else if (entry == null || entry.animation.name != value)
				{
					state.SetAnimation(0, value, loop);
				}
			}
		}

		protected override void Initialize()
		{
			base.Initialize();
			if (madeSkeleton == null)
			{
				return;
			}
			madeState = new AnimationState(madeSkeleton.data);
			if (!string.IsNullOrEmpty(_animationName))
			{
				madeState.SetAnimation(0, _animationName, loop);
			}
		}

		void Update()
		{
			if (madeState != null)
			{
				madeState.Update(Time.deltaTime * timeScale);
			}
		}
	}
}

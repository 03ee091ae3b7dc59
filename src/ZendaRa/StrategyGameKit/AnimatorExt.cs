/*
 * Finds a clip's length in seconds by name among an Animator controller's clips, returning 0 when
 * the animator, name, controller or clip list is missing or no clip matches.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	/// <summary>
	/// Animator extension.
	/// </summary>
	public static class AnimatorExt
	{
		public static float GetClipLength (this Animator animator, string clip)
		{
			if (null == animator || string.IsNullOrEmpty (clip) || null == animator.runtimeAnimatorController)
				return 0;
			RuntimeAnimatorController ac = animator.runtimeAnimatorController;
			AnimationClip[] tAnimationClips = ac.animationClips;
			if (null == tAnimationClips || tAnimationClips.Length <= 0)
				return 0;
			AnimationClip tAnimationClip;
			for (int tCounter = 0, tLen = tAnimationClips.Length; tCounter < tLen; tCounter++) {
				tAnimationClip = ac.animationClips [tCounter];
				// Matching is exact and case-sensitive, and the first matching clip wins.
				if (null != tAnimationClip && tAnimationClip.name == clip)
					return tAnimationClip.length;
			}

			return 0F;
		}
	}
}

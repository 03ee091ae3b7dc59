/*
 * Animation backend flags, Spine 1 and Animator 2; 0 has no named member.
 */
using System;

namespace ZendaRa.StrategyGameKit
{
	[Flags]
	public enum AnimationType
	{
		SkeletonAnimation_Spine = 1,
		Animator_Built_in = 2
	}
}

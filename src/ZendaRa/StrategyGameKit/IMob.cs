/*
 * Mob contract: read-only animation state, settable facing and velocity, and a Translate(x, y)
 * call.
 */
using UnityEngine;

namespace ZendaRa.StrategyGameKit
{
	public interface IMob
	{
		AnimationState AnimationState { get; }

		int FacingDirection { get; set; }

		Vector2 CurrentVelocity { get; set; }

		void Translate(float x, float y);
	}
}

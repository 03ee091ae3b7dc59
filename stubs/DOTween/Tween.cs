// Stand-in for DG.Tweening (DOTween): Tween, one running animation of a value. TweenRunner steps it each
// frame: after its delay it takes its start value (begin), then sets the value for the eased progress
// (apply), calls onUpdate, and at the end onComplete. It dies with its target object.
using System;
using UnityEngine;

namespace DG.Tweening
{
	public abstract class Tween
	{
		public TweenCallback onUpdate;

		internal TweenCallback onComplete;
		internal UnityEngine.Object target;
		internal float duration;
		internal float delay;
		internal Ease ease = Ease.OutQuad;
		internal Action begin;
		internal Action<float> apply;
		internal bool killed;
		float elapsed;
		bool begun;

		internal Tween()
		{
		}

		// Advances the tween by dt seconds; false once it has finished.
		internal bool Step(float dt)
		{
			elapsed += dt;
			if (elapsed < delay)
			{
				return true;
			}
			if (!begun)
			{
				begun = true;
				if (begin != null)
				{
					begin();
				}
			}
			float t = duration > 0 ? Mathf.Clamp01((elapsed - delay) / duration) : 1f;
			apply(Evaluate(t));
			if (onUpdate != null)
			{
				onUpdate();
			}
			if (t < 1f)
			{
				return true;
			}
			if (onComplete != null)
			{
				onComplete();
			}
			return false;
		}

		float Evaluate(float t)
		{
			switch (ease)
			{
				case Ease.InQuad:
					return t * t;
				case Ease.OutQuad:
					return t * (2f - t);
				case Ease.InOutQuad:
					return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
				default:
					return t;
			}
		}
	}
}

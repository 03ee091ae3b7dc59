// Stand-in for DG.Tweening (DOTween): ShortcutExtensions, tweens of transforms and cameras.
using UnityEngine;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			Tweener tween = new Tweener();
			tween.begin = () => start = target.localPosition;
			tween.apply = t => target.localPosition = Vector3.Lerp(start, endValue, t);
			return TweenRunner.Play(tween, target, duration);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			float start = 0f;
			Tweener tween = new Tweener();
			tween.begin = () => start = target.localPosition.x;
			tween.apply = t =>
			{
				Vector3 position = target.localPosition;
				position.x = start + (endValue - start) * t;
				target.localPosition = position;
			};
			return TweenRunner.Play(tween, target, duration);
		}

		// The shortest way round on each axis (DOTween's RotateMode.Fast).
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			Vector3 change = Vector3.zero;
			Tweener tween = new Tweener();
			tween.begin = () =>
			{
				start = target.rotation.eulerAngles;
				change = new Vector3(ShortAngle(endValue.x - start.x), ShortAngle(endValue.y - start.y), ShortAngle(endValue.z - start.z));
			};
			tween.apply = t => target.rotation = Quaternion.Euler(start + change * t);
			return TweenRunner.Play(tween, target, duration);
		}

		// Moves to endValue in a straight line while hopping numJumps times, each hop jumpPower high.
		public static Sequence DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping)
		{
			Vector3 start = Vector3.zero;
			Sequence jump = new Sequence();
			jump.ease = Ease.Linear;
			jump.begin = () => start = target.position;
			jump.apply = t =>
			{
				// With numJumps 0, hop stays 0, so the target only slides to endValue; DOTween
				// raises a numJumps below 1 to 1 and hops once.
				float hop = t * numJumps % 1f;
				// The snapping argument is ignored here, while DOTween rounds the tweened position
				// to whole numbers when it is true.
				target.position = Vector3.Lerp(start, endValue, t) + new Vector3(0f, jumpPower * 4f * hop * (1f - hop), 0f);
			};
			return TweenRunner.Play(jump, target, duration);
		}

		public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
		{
			float start = 0f;
			Tweener tween = new Tweener();
			tween.begin = () => start = target.orthographicSize;
			tween.apply = t => target.orthographicSize = start + (endValue - start) * t;
			return TweenRunner.Play(tween, target, duration);
		}

		static float ShortAngle(float degrees)
		{
			degrees %= 360f;
			if (degrees > 180f)
			{
				degrees -= 360f;
			}
			else if (degrees < -180f)
			{
				degrees += 360f;
			}
			return degrees;
		}
	}
}

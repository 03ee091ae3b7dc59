// Stand-in for DG.Tweening (DOTween): DOTween.To, a tween of any value through a getter and a setter.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// Only the Vector2 and Vector3 overloads of To exist in this stub; DOTween also has overloads
	/// for float, int and Color.
	/// </summary>
	public static class DOTween
	{
		public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
		{
			Vector2 start = Vector2.zero;
			TweenerCore<Vector2, Vector2, VectorOptions> tween = new TweenerCore<Vector2, Vector2, VectorOptions>();
			tween.begin = () => start = getter();
			tween.apply = t => setter(Vector2.Lerp(start, endValue, t));
			return TweenRunner.Play(tween, null, duration);
		}

		public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			Vector3 start = Vector3.zero;
			TweenerCore<Vector3, Vector3, VectorOptions> tween = new TweenerCore<Vector3, Vector3, VectorOptions>();
			tween.begin = () => start = getter();
			tween.apply = t => setter(Vector3.Lerp(start, endValue, t));
			return TweenRunner.Play(tween, null, duration);
		}
	}
}

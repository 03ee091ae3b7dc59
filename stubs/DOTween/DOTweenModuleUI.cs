// Stand-in for DG.Tweening (DOTween, UI module): DOColor on a UI Image.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	/// <summary>
	/// This stub has only DOColor on Image; DOTween's UI module also has DOFade, DOFillAmount and
	/// more.
	/// </summary>
	public static class DOTweenModuleUI
	{
		public static Tweener DOColor(this Image target, Color endValue, float duration)
		{
			Color start = default(Color);
			Tweener tween = new Tweener();
			tween.begin = () => start = target.color;
			tween.apply = t => target.color = new Color(start.r + (endValue.r - start.r) * t, start.g + (endValue.g - start.g) * t,
				start.b + (endValue.b - start.b) * t, start.a + (endValue.a - start.a) * t);
			return TweenRunner.Play(tween, target, duration);
		}
	}
}

// Stand-in for DG.Tweening (DOTween Pro): DOTweenAnimation, a tween set up on a component in a prefab.
// Prefab fields: "animationType" (Move, LocalMove, Scale: to endValueV3; Fade: the Graphic's alpha on this
// object to endValueFloat), "duration", "delay", "easeType", "endValueV3", "endValueFloat", "isRelative"
// (end = start + end value). It plays on DORestart only: the first call takes the start value, each call
// puts it back and plays from there.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public class DOTweenAnimation : MonoBehaviour
	{
		public DOTweenAnimationType animationType;
		public float duration = 1f;
		public float delay;
		public Ease easeType = Ease.OutQuad;
		public Vector3 endValueV3;
		public float endValueFloat;
		public bool isRelative;

		[NonSerialized]
		Tween tween;
		[NonSerialized]
		bool started;
		[NonSerialized]
		Vector3 startV3;
		[NonSerialized]
		float startFloat;

		public void DORestart()
		{
			if (tween != null)
			{
				tween.killed = true;
			}
			if (!started)
			{
				started = true;
				startV3 = Read();
				startFloat = animationType == DOTweenAnimationType.Fade ? GetComponent<Graphic>().color.a : 0f;
			}
			Vector3 endV3 = isRelative ? startV3 + endValueV3 : endValueV3;
			float endFloat = isRelative ? startFloat + endValueFloat : endValueFloat;
			Apply(startV3, startFloat);
			tween = new Tweener();
			tween.ease = easeType;
			tween.delay = delay;
			tween.apply = t => Apply(startV3 + (endV3 - startV3) * t, startFloat + (endFloat - startFloat) * t);
			TweenRunner.Play(tween, this, duration);
		}

		Vector3 Read()
		{
			switch (animationType)
			{
				case DOTweenAnimationType.Move:
					return transform.position;
				case DOTweenAnimationType.LocalMove:
					return transform.localPosition;
				case DOTweenAnimationType.Scale:
					return transform.localScale;
				default:
					return Vector3.zero;
			}
		}

		void Apply(Vector3 v3, float f)
		{
			switch (animationType)
			{
				case DOTweenAnimationType.Move:
					transform.position = v3;
					break;
				case DOTweenAnimationType.LocalMove:
					transform.localPosition = v3;
					break;
				case DOTweenAnimationType.Scale:
					transform.localScale = v3;
					break;
				case DOTweenAnimationType.Fade:
					Graphic graphic = GetComponent<Graphic>();
					Color color = graphic.color;
					color.a = f;
					graphic.color = color;
					break;
			}
		}
	}
}

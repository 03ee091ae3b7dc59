// Stand-in for DOTween's engine hook (DOTween): the hidden "[DOTween]" object, kept across scenes, whose
// Update steps every running tween by Time.deltaTime. A fresh world (its object destroyed) drops old tweens.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	internal class TweenRunner : MonoBehaviour
	{
		static TweenRunner runner;
		static readonly List<Tween> tweens = new List<Tween>();

		internal static T Play<T>(T tween, Object target, float duration) where T : Tween
		{
			if (runner == null)
			{
				tweens.Clear();
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				runner = go.AddComponent<TweenRunner>();
			}
			tween.target = target;
			tween.duration = duration;
			tweens.Add(tween);
			return tween;
		}

		void Update()
		{
			foreach (Tween tween in tweens.ToArray())
			{
				bool targetGone = !ReferenceEquals(tween.target, null) && tween.target == null;
				if (tween.killed || targetGone || !tween.Step(Time.deltaTime))
				{
					tweens.Remove(tween);
				}
			}
		}
	}
}

/*
 * AdsorbMove pulls an object toward a moving target, magnet style: each frame it moves the given
 * fraction of the way, and once within arriveDistance it calls onArrive. The move runs as a
 * coroutine on the mover's own behaviour, so it stops if the mover is disabled.
 */
using System;
using System.Collections;
using UnityEngine;

namespace ZendaRa
{
	public class ExtensionUtil
	{
		static ExtensionUtil instance;

		public static ExtensionUtil GetInstance()
		{
			if (instance == null)
				instance = new ExtensionUtil();
			return instance;
		}

		public void AdsorbMove(Transform mover, Transform target, float lerp, float arriveDistance, Action onArrive)
		{
			mover.GetComponent<MonoBehaviour>().StartCoroutine(Adsorb(mover, target, lerp, arriveDistance, onArrive));
		}

		IEnumerator Adsorb(Transform mover, Transform target, float lerp, float arriveDistance, Action onArrive)
		{
			while ((mover.position - target.position).magnitude > arriveDistance)
			{
				mover.position = Vector3.Lerp(mover.position, target.position, lerp);
				yield return null;
			}
			onArrive();
		}
	}
}

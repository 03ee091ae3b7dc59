/*
 * Wraps a pooled ParticleSystem that plays at a given position and returns itself to
 * ResourceManager's pool when done. InitOnce caches the system's main duration and loop flag. Play
 * parents, places and starts the effect. End waits for the duration, stops the system, waits 0.1 s
 * more, and hands the GameObject back to the pool. The first two Play overloads leave looping
 * systems running without scheduling End, while the overload that takes a duration always
 * schedules it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    public class ParticlePoolObject : PoolObject
    {
        private ParticleSystem particle;

        private float duration;

        private bool notDestroy;
	
		public override void InitOnce()
        {
            base.InitOnce();
            particle = gameObject.GetComponent<ParticleSystem>();
            duration = particle.main.duration;
            notDestroy = particle.main.loop;
        }

		public void Play(Vector3 position, Transform parent = null)
        {
            transform.SetParent(parent, true);
            transform.localScale = Vector3.one;
            transform.position = position;
            particle.Play();
            if (!notDestroy)
            {
                StartCoroutine(End());
            }
        }

        public void Play(Vector3 position, Quaternion rotaion, Transform parent = null)
        {
            gameObject.SetActive(true);
            transform.SetParent(parent, true);
            transform.localScale = Vector3.one;
            transform.position = position;
            transform.rotation = rotaion;
            particle.Play();
            if (!notDestroy)
            {
                StartCoroutine(End());
            }
        }

        public void Play(Vector3 position, Quaternion rotaion, Transform parent = null, float duration = -1f)
        {
            gameObject.SetActive(true);
            transform.SetParent(parent, true);
            transform.localScale = Vector3.one;
            transform.position = position;
            transform.rotation = rotaion;
            particle.Play();
            // A negative argument takes the prefab's own duration. A non-negative one is used
            // for this play.
            if (duration >= 0)
            {
                this.duration = duration;
            }
            else
            {
                this.duration = particle.main.duration;
            }
            StartCoroutine(End());
        }

        public IEnumerator End()
        {
            yield return new WaitForSeconds(this.duration);
            particle.Stop();
            yield return new WaitForSeconds(0.1f);
            ZendaRa.ResourceManager.Instance.ReturnObjectToPool(this.gameObject, true);
        }
    }
}

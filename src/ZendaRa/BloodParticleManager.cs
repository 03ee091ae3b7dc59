/*
 * Gets the ParticleSystem on the same GameObject and allocates a 200-entry ParticleCollisionEvent
 * array in Start, for Unity's OnParticleCollision callback.
 */
using UnityEngine;
using Spine;
using Spine.Unity;

namespace ZendaRa
{
	public class BloodParticleManager : MonoBehaviour {

		private ParticleSystem part;
		private ParticleCollisionEvent[] collisionEvents;

		public bool isHead = false;

		// Use this for initialization
		void Start () {
			part = GetComponent<ParticleSystem>();
			collisionEvents =
				new ParticleCollisionEvent[200];
		}

		private void OnParticleCollision(GameObject other) {
		}
	}
}

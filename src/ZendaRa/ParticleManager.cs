/*
 * Spawns particle prefabs loaded from Resources under Particle/Prefab/ at a world position,
 * optionally under a parent. With notDestroy set, the prefab is instantiated directly and the
 * caller owns the result. Otherwise an instance comes from ResourceManager's pool as a
 * ParticlePoolObject, which plays it and later returns it to the pool. Both paths end by setting
 * the x scale from direction.
 */
using UnityEngine;

namespace ZendaRa
{
	public class ParticleManager
	{
		public static ParticleManager Instance { get { return Singleton<ParticleManager>.Instance; } }
        private string particleRootPath = "Particle/Prefab/";
        public ParticleManager()
		{
		}
		
		public GameObject PlayEffect(string particleName, Vector3 position, Transform parent = null, int direction = 1, bool notDestroy = false)
        {
            GameObject particle = null;
            string path = particleRootPath + particleName;
            if (notDestroy)
            {
                particle = Resources.Load<GameObject>(path);
                particle = Object.Instantiate(particle);
                particle.transform.SetParent(parent, true);
                particle.transform.localScale = Vector3.one;
                particle.transform.position = position;
                particle.GetComponent<ParticleSystem>().Play();
            }
            else
            {
                particle = ResourceManager.Instance.GetObjectFromPool(path, true, PreLoadType.PER_INTERVAL, typeof(ParticlePoolObject));
                particle.GetComponent<ParticlePoolObject>().Play(position, parent);
            }
            if (particle != null)
            {
                // With direction -1, the scale becomes (-1, 1, 1) and the effect is mirrored on x.
                // This replaces the Vector3.one that either path set just before.
                particle.transform.localScale = new Vector3(direction, 1, 1);
            }
            return particle;
        }
		
		public GameObject PlayEffectWithRotation(string particleName, Vector3 position, Quaternion rotation, Transform parent = null, int direction = 1, bool notDestroy = false, float duration = -1f)
        {
            GameObject particle = null;
            // An empty name or "-1" returns null before anything is loaded.
            if (particleName.Equals(string.Empty) || particleName.Equals("-1"))
            {
                return null;
            }
            string path = particleRootPath + particleName;
            if (notDestroy)
            {
                particle = Resources.Load<GameObject>(path);
                particle = Object.Instantiate(particle);
                particle.transform.SetParent(parent, true);
                particle.transform.localScale = Vector3.one;
                particle.transform.position = position;
                particle.GetComponent<ParticleSystem>().Play();
            }
            else
            {
                particle = ResourceManager.Instance.GetObjectFromPool(path, true, PreLoadType.PER_INTERVAL, typeof(ParticlePoolObject));
                // Calls the four-argument Play. A negative duration keeps the prefab's own
                // duration, and the effect is stopped and pooled even when it loops.
                particle.GetComponent<ParticlePoolObject>().Play(position, rotation, parent, duration);
            }
            if (particle != null)
            {
                particle.transform.localScale = new Vector3(direction, 1, 1);
            }
            return particle;
        }
    }
}

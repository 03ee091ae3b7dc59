/*
 * Pools of GameObjects keyed by Resources path. A new instance gets componentType when it lacks
 * it; its PoolObject learns its pool name and gets InitOnce once. An empty pool makes one more
 * instance. ReturnObjectToPool hides the object unless told to leave it shown (a corpse, a fading
 * trail); either way it is pooled (PoolObject.isPooled) until taken again. ClearPool forgets every
 * pool when a scene starts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace ZendaRa
{
    public class ResourceManager
    {
        public static readonly ResourceManager Instance = new ResourceManager();

        private Dictionary<string, List<GameObject>> pools = new Dictionary<string, List<GameObject>>();
        private Dictionary<GameObject, string> poolNames = new Dictionary<GameObject, string>();

        // preloadCount, the PreLoadType and the last flag come in the callers' shapes; this pool
        // fills itself one instance at a time instead.
        public GameObject GetObjectFromPool(string path, bool active, int preloadCount = 1, Type componentType = null, bool flag = false)
        {
            List<GameObject> pool = GetPool(path);
            GameObject go = pool.Count > 0 ? pool[pool.Count - 1] : CreateObject(path, componentType);
            pool.Remove(go);
            PoolObject poolObject = go.GetComponent<PoolObject>();
            if (poolObject != null)
            {
                poolObject.isPooled = false;
            }
            go.SetActive(active);
            return go;
        }

        public GameObject GetObjectFromPool(string path, bool active, PreLoadType preLoadType, Type componentType)
        {
            return GetObjectFromPool(path, active, 1, componentType);
        }

        public void InitPool(string path, int size, PoolInflationType inflationType, Type componentType)
        {
            for (int i = 0; i < size; i++)
            {
                ReturnObjectToPool(CreateObject(path, componentType));
            }
        }

        public void ReturnObjectToPool(GameObject go, bool hide = true)
        {
            PoolObject poolObject = go.GetComponent<PoolObject>();
            if (poolObject != null)
            {
                poolObject.isPooled = true;
            }
            if (hide)
            {
                go.SetActive(false);
            }
            // An object no pool made (the player, killed while frozen) goes to a pool of its own name.
            List<GameObject> pool = GetPool(poolNames.ContainsKey(go) ? poolNames[go] : go.name);
            if (!pool.Contains(go))
            {
                pool.Add(go);
            }
        }

        public void ClearPool()
        {
            pools.Clear();
            poolNames.Clear();
        }

        private List<GameObject> GetPool(string path)
        {
            List<GameObject> pool;
            if (!pools.TryGetValue(path, out pool))
            {
                pool = pools[path] = new List<GameObject>();
            }
            return pool;
        }

        private GameObject CreateObject(string path, Type componentType)
        {
            GameObject go = Object.Instantiate(Resources.Load<GameObject>(path));
            if (componentType != null && go.GetComponent(componentType) == null)
            {
                go.AddComponent(componentType);
            }
            poolNames[go] = path;
            PoolObject poolObject = go.GetComponent<PoolObject>();
            if (poolObject != null)
            {
                poolObject.poolName = path;
                poolObject.InitOnce();
            }
            return go;
        }
    }
}

/*
 * One shared object of T, made on first use. A component type gets its own GameObject kept across
 * scene loads; a plain class is constructed. A held component whose object was destroyed (a new
 * world) is made again.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    public class Singleton<T> where T : class
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null || (instance is UnityEngine.Object && (instance as UnityEngine.Object) == null))
                {
                    if (typeof(Component).IsAssignableFrom(typeof(T)))
                    {
                        GameObject go = new GameObject(typeof(T).Name);
                        UnityEngine.Object.DontDestroyOnLoad(go);
                        instance = go.AddComponent(typeof(T)) as T;
                    }
                    else
                    {
                        instance = (T)Activator.CreateInstance(typeof(T), true);
                    }
                }
                return instance;
            }
        }
    }
}

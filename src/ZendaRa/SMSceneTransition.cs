/*
 * Maps scene names to transition prefab paths and starts a scene change by spawning that prefab.
 * SceneTransitionConfig.Init must run before any lookup, because it builds the dictionary from the
 * serialized list. LoadScreen(name) finds the path and instantiates the prefab through the
 * two-argument overload, which gives the prefab's SMTransition the target id. It then records the
 * previous and current scene names.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace ZendaRa
{
    [Serializable]
    public class SceneTransition
    {
        public string sceneName;
        
        public string transitionPrefabPath;
    }

    [Serializable]
    public class SceneTransitionConfig
    {
        public List<SceneTransition> sceneTransitionList;

        public Dictionary<string, SceneTransition> sceneTransitionDictionary;

        public void Init()
        {
            // ToDictionary throws on a duplicate sceneName, so each scene can be listed only once.
            sceneTransitionDictionary = sceneTransitionList.ToDictionary(dd => dd.sceneName, dd => dd);
        }
    }

    [DisallowMultipleComponent, AddComponentMenu("")]
    public class SMSceneManager : MonoBehaviour
    {
        public static SMSceneManager Instance { get { return Singleton<SMSceneManager>.Instance; } }
        public string CurrentScene { get; protected set; }

        public string LastScene { get; protected set; }

        public void LoadScreen(string targetSceneName)
        {
            if (!ZendaRaData.Instance.sceneTransitionConfig.sceneTransitionDictionary.ContainsKey(targetSceneName))
            {
                Debugx.LogError("未配置场景切换，场景名：" + targetSceneName);
                return;
            }
            
            string transitionPrefabPath = ZendaRaData.Instance.sceneTransitionConfig.sceneTransitionDictionary[targetSceneName].transitionPrefabPath;
            LoadScreen(targetSceneName, transitionPrefabPath);

            // LastScene takes the old CurrentScene, which is null before the first call.
            LastScene = CurrentScene;
            CurrentScene = targetSceneName;
        }
			
        /// <summary>
        /// Loads a new screen using the supplied transition prefab.
        /// </summary>
        public void LoadScreen( string screenId, string transitionPrefab )
        {
            // An empty path is logged and ignored. A path with no prefab, or a prefab without an
            // SMTransition, throws ArgumentException.
            if( string.IsNullOrEmpty( transitionPrefab ) )
            {
                Debugx.LogError( "given transition prefab must not be null or empty." );
                return;
            }
				
            // first we instantiate the prefab as a game object
            var transitionObject = Resources.Load( transitionPrefab ) as GameObject;
            if( transitionObject == null )
                throw new System.ArgumentException( "no transition prefab found at path " + transitionPrefab );
            var go = Instantiate( transitionObject );
				
            // next we get the transition from the instance and set its screen id
            var transition = go.GetComponent<SMTransition>();
            if( transition == null )
                throw new System.ArgumentException( "no transition found at prefab " + transitionPrefab );
            // Only the id is handed to the transition here, and this method loads no scene itself.
            transition.screenId = screenId;
        }
    }
}

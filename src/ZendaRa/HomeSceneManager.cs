/*
 * Starts the home scene's UI. The component registers itself as the static Instance. On Start it
 * resets UIManager, clears the ResourceManager pool, pushes the main menu context, announces
 * RESOURCES_LOAD_OVER and requests an interstitial ad. Home music plays while the component is
 * enabled and stops when it is disabled.
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    public class HomeSceneManager : MonoBehaviour
    {
        public static HomeSceneManager Instance;
        /// <summary>
        /// Static fields outlive this component, so their values carry across scene loads.
        /// </summary>
        public static EnterHomeSceneMode enterHomeSceneMode;
        public bool isRefresh;
        public static bool isChooseDifficulty;

        private void Awake()
        {
            Instance = this;
        }

        private void LoadEventSuccess(LoadEvenetType obj)
        {
            if (obj == LoadEvenetType.RESOURCES_UPDATE_FINISH_CONFIG_SUCCESS)
            {
                Init();
            }
            else if (obj == LoadEvenetType.NETWORK_TIMEOUT)
            {

            }
        }

        private void OnDestroy()
        {
            // Clears the static reference so Instance no longer points at the destroyed manager.
            Instance = null;
        }

        void Start()
        {
            Init();
            PluginManager.Instance.RequestInterstitial(AdsPosition.GameMiddle);
        }

        public void Init()
        {
            Singleton<UIManager>.Instance.Init();
            ResourceManager.Instance.ClearPool();
            Singleton<ContextManager>.Instance.Push(new global::HomeSceneMainMenuContext());
            Singleton<EventCenter>.Instance.PostNotification("RESOURCES_LOAD_OVER", this, EventArgs.Empty);
        }

        private void OnEnable()
        {
            AudioManager.Instance.PlayMusic("homebg");
        }

        private void OnDisable()
        {
            AudioManager.Instance.StopMusic();
        }
    }
}

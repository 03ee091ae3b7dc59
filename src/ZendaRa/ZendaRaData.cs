/*
 * Holds game-wide settings in a ScriptableObject asset and exposes them through a static Instance.
 * Init sets Instance and initialises the scene transition, font, sprite collection and game config
 * sub-objects in that order. Instance stays null until Init has run.
 */
using UnityEngine;
using System.Collections.Generic;
using ZendaRa;

namespace ZendaRa
{
    //Game相关设置数据，设置游戏的一些性质
    public class ZendaRaData : ScriptableObject
    {
        public static ZendaRaData Instance;

        public NetworkConfig networkConfig;
        public ClaimTimerObject[] claimTimerArray;
        public SceneTransitionConfig sceneTransitionConfig;
        public PluginManagerConfig pluginManagerConfig;
        public FontConfig fontConfig;
        public List<string> toneNameList;
        public List<string> musicNameList;
        public SpriteCollectionConfig spriteCollectionConfig;
        public List<string> eventKeyList;
        public XJScriptableObject gameConfig;

        public void Init()
        {

            // Instance is set before the sub-initialisers run. If one of those configs is null,
            // the call throws, yet Instance is already set.
            Instance = this;
            sceneTransitionConfig.Init();
            fontConfig.Init();
            spriteCollectionConfig.Init();
            gameConfig.Init();
        }
    }
}

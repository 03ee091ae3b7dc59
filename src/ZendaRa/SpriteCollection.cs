/*
 * Turns serialized sprite lists into name-keyed lookups. Each SpriteCollection builds a dictionary
 * from its sprites' names. SpriteCollectionConfig.Init first initializes every collection, then
 * keys those dictionaries by list name, so GetSpriteDictionary works only after Init.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ZendaRa
{
    [Serializable]
    public class SpriteCollection
    {
        public string listName;
        public List<Sprite> spriteList;
        public Dictionary<string, Sprite> spriteDictionary;

        public void Init()
        {
            // ToDictionary throws if two sprites in the list share a name.
            this.spriteDictionary = this.spriteList.ToDictionary((Sprite dd) => dd.name, (Sprite dd) => dd);
        }
    }

    [Serializable]
    public class SpriteCollectionConfig
    {
        public List<SpriteCollection> uiSpriteCollectionList;
        public Dictionary<string, Dictionary<string, Sprite>> uiSpriteCollectionDictionary;

        public void Init()
        {
            for (int i = 0; i < this.uiSpriteCollectionList.Count; ++i)
            {
                this.uiSpriteCollectionList[i].Init();
            }

            // The value stored is each collection's spriteDictionary, so the loop above must run
            // first. Duplicate list names make ToDictionary throw.
            this.uiSpriteCollectionDictionary = this.uiSpriteCollectionList.ToDictionary((SpriteCollection dd) => dd.listName, (SpriteCollection dd) => dd.spriteDictionary);
        }

        public Dictionary<string, Sprite> GetSpriteDictionary(string name)
        {
            // An unknown name is logged and returns null, so callers have to check the result.
            if (this.uiSpriteCollectionDictionary.ContainsKey(name))
                return this.uiSpriteCollectionDictionary[name];

            Debugx.LogError("不包含指定名字的ui sprite 字典：" + name);
            return null;
        }
    }
}

/*
 * Base of the framework object that loads the game: it tells whoever waits on loadEvent how the
 * loading ended (FightSceneManager holds ZendaRaFramework.Create's result under this type).
 */
using System;
using UnityEngine;

namespace ZendaRa
{
    public class BaseManager : MonoBehaviour
    {
        public Action<LoadEvenetType> loadEvent;
    }
}

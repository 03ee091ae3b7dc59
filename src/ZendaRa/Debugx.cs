/*
 * The game's logging calls, passed on to UnityEngine.Debug.
 */
using UnityEngine;

namespace ZendaRa
{
    /// <summary>
    /// Each method passes its message object unchanged to the UnityEngine.Debug call of the same
    /// severity, so all game logging goes through these three entry points.
    /// </summary>
    public static class Debugx
    {
        public static void Log(object message)
        {
            Debug.Log(message);
        }

        public static void LogWarning(object message)
        {
            Debug.LogWarning(message);
        }

        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}

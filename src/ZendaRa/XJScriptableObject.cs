/*
 * Base ScriptableObject with an empty, overridable Init hook.
 */
using UnityEngine;

namespace ZendaRa
{
    public class XJScriptableObject : ScriptableObject
    {
        public virtual void Init()
        {
        }
    }
}

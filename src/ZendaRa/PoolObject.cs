/*
 * Tags a pooled component with its pool name and pooled flag; InitOnce is an overridable empty
 * hook.
 */
namespace ZendaRa
{
    using UnityEngine;

    [DisallowMultipleComponent]
    [AddComponentMenu("")]
    public class PoolObject : MonoBehaviour
    {
        [HideInInspector] public string poolName;
        [HideInInspector] public bool isPooled;

        public virtual void InitOnce()
        { }
    }
}

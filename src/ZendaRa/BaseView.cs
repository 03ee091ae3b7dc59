/*
 * The script on a view prefab's root. ContextManager calls InitOnce once per instance, OnEnter on
 * push, OnPause when another view is pushed on top, OnResume when it is the top again, OnExit on pop.
 */
using UnityEngine;

namespace ZendaRa
{
    public class BaseView : MonoBehaviour
    {
        public virtual void InitOnce(BaseContext context)
        {
        }

        public virtual void OnEnter(BaseContext context)
        {
        }

        public virtual void OnExit(BaseContext context)
        {
        }

        public virtual void OnPause(BaseContext context)
        {
        }

        public virtual void OnResume(BaseContext context)
        {
        }
    }
}

/*
 * Loads the view prefab of a context and instantiates it as a direct child of the scene's canvas
 * tagged UIRoot, named after the prefab. A view that hid itself on exit is shown again on its next
 * push; one that destroyed itself, or is still shown, is made anew. Init starts a new scene.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZendaRa
{
    public class UIManager
    {
        private Dictionary<string, BaseView> views = new Dictionary<string, BaseView>();

        public void Init()
        {
            views.Clear();
            Singleton<ContextManager>.Instance.Clear();
        }

        public BaseView GetView(BaseContext context)
        {
            BaseView view;
            if (views.TryGetValue(context.ViewType.Path, out view) && view != null && !view.gameObject.activeSelf)
            {
                view.gameObject.SetActive(true);
                return view;
            }
            Transform root = GameObject.FindGameObjectWithTag("UIRoot").transform;
            GameObject go = Object.Instantiate(Resources.Load<GameObject>(context.ViewType.Path), root);
            go.name = context.ViewType.Name;
            view = go.GetComponent<BaseView>();
            views[context.ViewType.Path] = view;
            view.InitOnce(context);
            return view;
        }
    }
}

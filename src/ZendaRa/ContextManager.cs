/*
 * The UI stack. Push pauses the top view, gets the new context's view from UIManager and enters
 * it; Pop exits the top view and resumes the next. Views may push and pop from inside these calls.
 */
using System.Collections.Generic;

namespace ZendaRa
{
    public class ContextManager
    {
        public static ContextManager Instance { get { return Singleton<ContextManager>.Instance; } }

        private Stack<BaseContext> contexts = new Stack<BaseContext>();
        private Dictionary<BaseContext, BaseView> views = new Dictionary<BaseContext, BaseView>();

        public void Push(BaseContext context)
        {
            if (contexts.Count > 0)
            {
                BaseContext top = contexts.Peek();
                views[top].OnPause(top);
            }
            BaseView view = Singleton<UIManager>.Instance.GetView(context);
            contexts.Push(context);
            views[context] = view;
            view.OnEnter(context);
        }

        public void Pop()
        {
            if (contexts.Count == 0)
            {
                return;
            }
            BaseContext top = contexts.Pop();
            BaseView view = views[top];
            views.Remove(top);
            view.OnExit(top);
            if (contexts.Count > 0)
            {
                BaseContext next = contexts.Peek();
                views[next].OnResume(next);
            }
        }

        public void Clear()
        {
            contexts.Clear();
            views.Clear();
        }
    }
}

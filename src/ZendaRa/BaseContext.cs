/*
 * One screen on the UI stack: the view prefab it shows.
 */
namespace ZendaRa
{
    public class BaseContext
    {
        public UIType ViewType { get; private set; }

        public BaseContext(UIType viewType)
        {
            ViewType = viewType;
        }
    }
}

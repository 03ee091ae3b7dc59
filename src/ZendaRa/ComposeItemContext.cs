
/*
 * Context for the compose item view; the id constructor stores the item id and publishes itself in
 * the static Instance that the view reads.
 */
namespace ZendaRa
{
    public class ComposeItemContext : BaseContext
    {
        public string id;
        public static ComposeItemContext Instance;
        public ComposeItemContext():base(new UIType("View/HomeScene/ComposeItemView"))
        {

        }

        public ComposeItemContext(string id) : base(new UIType("View/HomeScene/ComposeItemView"))
        {
            this.id = id;
            Instance = this;
        }
    }
}

/*
 * Context for one item's detail panel; the id constructor stores the id and publishes itself as
 * the static Instance that PackageItemView reads.
 */
namespace ZendaRa
{
    public class PackageItemContext : BaseContext
    {
        public string id;
        public static PackageItemContext Instance;

        public PackageItemContext() : base(new UIType("View/HomeScene/PackageItemView"))
        {

        }

        public PackageItemContext(string id) : base(new UIType("View/HomeScene/PackageItemView"))
        {
            this.id = id;
            Instance = this;
        }
    }
}

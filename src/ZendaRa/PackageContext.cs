/*
 * Context that opens the PackageView prefab under View/HomeScene.
 */
namespace ZendaRa
{
    public class PackageContext : BaseContext
    {
        public PackageContext() : base(new UIType("View/HomeScene/PackageView"))
        {

        }
    }
}

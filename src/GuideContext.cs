/*
 * Context whose UI type opens the GuideView prefab.
 */
using ZendaRa;

public class GuideContext : BaseContext
{
    public GuideContext():base(new UIType("View/HomeScene/GuideView"))
    {

    }
}

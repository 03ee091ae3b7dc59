/*
 * Context that opens the NoGoldTipView prefab under View/HomeScene.
 */
using ZendaRa;

public class NoGoldTipContext : BaseContext
{
    public NoGoldTipContext() : base(new UIType("View/HomeScene/NoGoldTipView"))
    {

    }
}

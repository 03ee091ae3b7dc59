/*
 * Context that opens the lift view prefab under View/HomeScene.
 */
using ZendaRa;

public class LiftContext : BaseContext
{
    public LiftContext() : base(new UIType("View/HomeScene/LiftView"))
    {

    }
}

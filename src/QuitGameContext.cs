/*
 * Context whose UIType names the View/HomeScene/QuitGameView path.
 */
using ZendaRa;

public class QuitGameContext : BaseContext
{
    public QuitGameContext() : base(new UIType("View/HomeScene/QuitGameView")) { }
}

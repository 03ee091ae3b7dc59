/*
 * Handler of a character or input event that carries no data; sender is the raising object.
 */
namespace ZendaRa.StrategyGameKit
{
	public delegate void EventHandlerEx(object sender);
}

/*
 * Handler of a character event that carries two values, e.g. the damage and the push of a hit.
 */
namespace ZendaRa.StrategyGameKit
{
	public delegate void EventHandlerEx<T1, T2>(object sender, T1 arg1, T2 arg2);
}

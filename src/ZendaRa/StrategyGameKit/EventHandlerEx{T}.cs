/*
 * Handler of a character or input event that carries one value of any type (no EventArgs needed).
 */
namespace ZendaRa.StrategyGameKit
{
	public delegate void EventHandlerEx<T>(object sender, T e);
}

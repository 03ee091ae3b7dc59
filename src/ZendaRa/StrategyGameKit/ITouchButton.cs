/*
 * Touch button contract that reports its current ButtonState.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface ITouchButton
	{
		ButtonState ButtonState { get; }
	}
}

/*
 * Touch axis contract that exposes one read-only float value.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface ITouchAxis
	{
		float Value { get; }
	}
}

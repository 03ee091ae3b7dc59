/*
 * Marks a character as having the events it raises; nothing is reached through it.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface ICharacterEvent
	{
	}
}

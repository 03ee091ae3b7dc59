/*
 * Marks a character as having its movements; nothing is reached through it.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface IMovement
	{
	}
}

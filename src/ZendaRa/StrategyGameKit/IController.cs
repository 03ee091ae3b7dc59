/*
 * Marks a character as having the controllers it holds (skeleton, colliders, UI, points, hurt box); nothing is reached through it.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface IController
	{
	}
}

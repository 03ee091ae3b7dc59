/*
 * Three roll states, with NONE at 0 as the default.
 */
namespace ZendaRa.StrategyGameKit
{
	public enum RollState
	{
		NONE,
		BEFORE_ATTACK,
		AFTER_ATTACK
	}
}

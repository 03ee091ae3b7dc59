/*
 * Damage categories, with NONE at 0 through DEFENCE at 7.
 */
namespace ZendaRa.StrategyGameKit
{
	public enum DamageType
	{
		NONE,
		BLOOD,
		ENERGY_MAX,
		ENERGY_TIME,
		MANUAL_TIME,
		NORMAL_TIME,
		ATTACK,
		DEFENCE
	}
}

/*
 * Marks a damage box as choosing its own hit effect (DamageBox_Warrior.CreateDamageBoxEffect);
 * nothing is reached through it.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface ISpecialEffectSelector
	{
	}
}

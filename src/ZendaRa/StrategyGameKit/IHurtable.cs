/*
 * Contract for receivers of a DamageInfo through a single Damage method.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface IHurtable
	{
		void Damage(DamageInfo info);
	}
}

/*
 * Lets a raycast collider carry a settable link to an IMob.
 */
namespace ZendaRa.StrategyGameKit
{
	public interface IRaycastColliderWithIMob
	{
		IMob Mob { get; set; }
	}
}

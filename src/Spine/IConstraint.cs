/*
 * Constraint contract: anything updatable that also reports an integer Order value.
 */
namespace Spine
{
	public interface IConstraint : IUpdatable
	{
		int Order { get; }
	}
}

/*
 * Minimal contract for objects that are driven by a parameterless Update call.
 */
namespace Spine
{
	public interface IUpdatable
	{
		void Update();
	}
}

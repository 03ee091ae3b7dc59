/*
 * Position modes; Fixed, valued 0, is what an unset field holds.
 */
namespace Spine
{
	public enum PositionMode
	{
		Fixed,
		Percent
	}
}

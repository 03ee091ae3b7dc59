/*
 * Spacing modes numbered Length 0, Fixed 1 and Percent 2 in declaration order.
 */
namespace Spine
{
	public enum SpacingMode
	{
		Length,
		Fixed,
		Percent
	}
}

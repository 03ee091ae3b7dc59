/*
 * Two mix directions, In as 0 and the default, Out as 1.
 */
namespace Spine
{
	public enum MixDirection
	{
		In,
		Out
	}
}

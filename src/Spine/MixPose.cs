/*
 * Three mix poses, valued Setup 0, Current 1 and CurrentLayered 2.
 */
namespace Spine
{
	public enum MixPose
	{
		Setup,
		Current,
		CurrentLayered
	}
}

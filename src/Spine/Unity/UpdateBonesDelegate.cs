/*
 * Signature of the bone update events, which receive an ISkeletonAnimation argument.
 */
namespace Spine.Unity
{
	public delegate void UpdateBonesDelegate(ISkeletonAnimation animated);
}

/*
 * Rotate modes, Tangent 0, Chain 1, ChainScale 2; an unset value means Tangent.
 */
namespace Spine
{
	public enum RotateMode
	{
		Tangent,
		Chain,
		ChainScale
	}
}

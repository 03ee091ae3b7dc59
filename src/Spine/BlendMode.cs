/*
 * Four blend modes, numbered Normal 0 through Screen 3 by declaration order.
 */
namespace Spine
{
	public enum BlendMode
	{
		Normal,
		Additive,
		Multiply,
		Screen
	}
}

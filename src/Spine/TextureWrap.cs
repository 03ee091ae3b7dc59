/*
 * Texture wrap modes; MirroredRepeat is 0, so an unset value means MirroredRepeat.
 */
namespace Spine
{
	public enum TextureWrap
	{
		MirroredRepeat,
		ClampToEdge,
		Repeat
	}
}

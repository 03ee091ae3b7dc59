// Stand-in for DG.Tweening.Plugins.Options (DOTween): VectorOptions, the (empty here) options of vector tweens.
namespace DG.Tweening.Plugins.Options
{
	public struct VectorOptions
	{
	}
}

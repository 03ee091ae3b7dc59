// Stand-in for DG.Tweening.Core (DOTween): DOGetter, reads the tweened value.
namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
}

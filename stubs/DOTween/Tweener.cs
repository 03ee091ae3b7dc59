// Stand-in for DG.Tweening (DOTween): Tweener, a tween of one value.
namespace DG.Tweening
{
	public class Tweener : Tween
	{
		internal Tweener()
		{
		}
	}
}

// Stand-in for DG.Tweening.Core (DOTween): TweenerCore, the typed tweener DOTween.To returns.
namespace DG.Tweening.Core
{
	public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
	{
		internal TweenerCore()
		{
		}
	}
}

// Stand-in for DG.Tweening (DOTween Pro): DOTweenAnimationType, what a DOTweenAnimation tweens.
namespace DG.Tweening
{
	public enum DOTweenAnimationType
	{
		Move,
		LocalMove,
		Scale,
		Fade
	}
}

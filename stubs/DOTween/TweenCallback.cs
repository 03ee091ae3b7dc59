// Stand-in for DG.Tweening (DOTween): TweenCallback.
namespace DG.Tweening
{
	public delegate void TweenCallback();
}

// Stand-in for DG.Tweening (DOTween): Ease, the easing curves the stand-in knows. DOTween's default is OutQuad.
namespace DG.Tweening
{
	public enum Ease
	{
		Linear,
		InQuad,
		OutQuad,
		InOutQuad
	}
}

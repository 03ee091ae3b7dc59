// Stand-in for DG.Tweening (DOTween): TweenSettingsExtensions.OnComplete, the callback at a tween's end.
namespace DG.Tweening
{
	public static class TweenSettingsExtensions
	{
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}
	}
}

// Stand-in for UnityEngine (Unity engine): RectTransformUtility. A UI object's screen rectangle is taken as
// its sizeDelta (times its lossy scale) centred on its world position; the host's pointer uses the same points.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			Vector3 c = rect.position, s = rect.lossyScale;
			return System.Math.Abs(screenPoint.x - c.x) <= System.Math.Abs(rect.sizeDelta.x * s.x) / 2f
				&& System.Math.Abs(screenPoint.y - c.y) <= System.Math.Abs(rect.sizeDelta.y * s.y) / 2f;
		}
	}
}

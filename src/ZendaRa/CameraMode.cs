/*
 * Camera modes in declaration order, None valued 0 and TweenToPoint valued 6.
 */
namespace ZendaRa
{
	public enum CameraMode
	{
		None,
		FollowTarget_Point,
		FollowTarget_Area,
		Shake,
		Zoom,
		ZoomScene,
		TweenToPoint
	}
}

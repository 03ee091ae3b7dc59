/*
 * Camera settings for moving onto the player: the orthographic size range, the camera's Y range
 * and the lerp factor per frame.
 */
namespace ZendaRa
{
	[System.Serializable]
	public class CameraMoveToPlayerConfig
	{
		public float orthogMin = 3.9f;
		public float orthogMax = 4.9f;
		public float yMin;
		public float yMax;
		public float speedLerp = 0.2f;
	}
}

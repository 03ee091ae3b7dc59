/*
 * Camera settings for following a target inside a screen area: the camera moves (lerped by
 * speedLerp) only when the target leaves the limit area, given as fractions of the screen, and
 * stays inside worldArea. SceneInfomation copies them from the scene's SceneConfig.
 */
using UnityEngine;

namespace ZendaRa
{
	[System.Serializable]
	public class FollowTarget_AreaConfig
	{
		public float speedLerp = 0.2f;
		public float orthogMin = 3.9f;
		public float orthogMax = 4.9f;
		public float limitArea_XminPercent = 0.2f;
		public float limitArea_XmaxPercent = 0.4f;
		public float limitArea_YminPercent;
		public float limitArea_YmaxPercent = 1;
		public Rect worldArea = new Rect(0, -1, 20.68f, 2);
	}
}

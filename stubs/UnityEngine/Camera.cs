// Stand-in for UnityEngine (Unity engine): Camera, orthographic, filling the screen.
namespace UnityEngine
{
	public sealed class Camera : Behaviour
	{
		public float orthographicSize = 5f;

		// The first enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
				{
					Camera c = (Camera)o;
					if (c.enabled && c.CompareTag("MainCamera")) return c;
				}
				return null;
			}
		}

		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		public float aspect { get { return (float)pixelWidth / pixelHeight; } }

		/// <summary>
		/// This treats the camera as orthographic and unrotated; Unity also applies its rotation
		/// and any perspective projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / pixelWidth * 2f - 1f) * orthographicSize * aspect,
				c.y + (position.y / pixelHeight * 2f - 1f) * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / (orthographicSize * aspect) + 1f) / 2f * pixelWidth,
				((position.y - c.y) / orthographicSize + 1f) / 2f * pixelHeight, position.z - c.z);
		}
	}
}

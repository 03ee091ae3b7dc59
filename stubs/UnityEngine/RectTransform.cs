// Stand-in for UnityEngine (Unity engine): RectTransform, kept as data (no layout).
namespace UnityEngine
{
	public sealed class RectTransform : Transform
	{
		internal RectTransform() { }

		// Anchors are taken to meet at the parent's pivot, so the anchored position is the local position.
		public Vector2 anchoredPosition
		{
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}

		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
	}
}

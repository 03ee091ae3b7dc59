// Stand-in for UnityEngine.UI (Unity engine): Image (data only).
namespace UnityEngine.UI
{
	public class Image : Graphic
	{
		public Sprite sprite;
		[SerializeField] float m_FillAmount = 1f;

		// Clamped to 0..1, as in Unity.
		public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
	}
}
